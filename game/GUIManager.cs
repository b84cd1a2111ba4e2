/*
 * Runs every menu and in-game overlay of the puzzle game from one MonoBehaviour: Start wires each
 * button to a private delegate, and those delegates, together with public callbacks from the
 * puzzle and ad code, switch screens through three UIPanelManager instances. panelManager1 holds
 * the main screen state (main menu, level select, intro, controls, pause, rules, help, hints,
 * win), panelManager2 carries the shared menu chrome and the rule-violation banner, and
 * panelManager5 shows the earn-coins panel. thePuzzle is the single loaded level read by most
 * methods; only LoadPuzzle sets it and only UnloadPuzzle clears it, so delegates that use it
 * expect a level to be loaded. Coins held by GameOptions pay for level unlocks and hints, and
 * rewarded-video callbacks drive a small load/watch state machine on the earn-coins panel.
 */
using System;
using UnityEngine;

public class GUIManager : MonoBehaviour
{	// inspector refs

	public Camera guiCamera;
	public SFX sfx;

	/// <summary>
	/// Indexed by level index: LoadPuzzle clamps into this array's range, and Start deactivates
	/// every entry so that only the level LoadPuzzle picks is ever switched on.
	/// </summary>
	public Puzzle[] levelPuzzles;

	public RateThisApp rateThisApp;

	// panel managers

	public UIPanelManager panelManager1; // main and level screens
	public UIPanelManager panelManager2; // menu common
	/// <summary>
	/// Only ShowEarnCoinsPanel and HideEarnCoinsPanel use this manager, so the earn-coins panel
	/// comes and goes without changing what panelManager1 or panelManager2 show.
	/// </summary>
	public UIPanelManager panelManager5; // earn coins / ad overlay

	// public panels

	public UIPanel menuCommonPanel;

	/// <summary>
	/// This on/off pair and the paused pair further down are kept in step with the stored audio
	/// setting, with exactly one button of each pair active at a time.
	/// </summary>
	public UIButton audioOnBtn;
	public UIButton audioOffBtn;

	public SpriteRoot menuBG;
	/// <summary>
	/// Turned on for pause, help, rules and hint purchase, and off again by the play menu, game
	/// controls, menu common, intro and hint playback screens.
	/// </summary>
	public SpriteRoot pauseMenuBG;

	// main

	public UIPanel mainMenuPanel;

	public UIButton slideToPlayBtn;
	public UIButton moreInfoBtn;

	// level select

	public UIPanel levelSelectPanel;

	/// <summary>
	/// Parking parent for every PuzzleRule not on screen; the violation banner and the rules panel
	/// move rules in from here and hand them back before they show new ones.
	/// </summary>
	public Transform inactiveRules;
	public Transform inactivePuzzles;
	
	// more info

	public UIPanel moreInfoPanel;
	public UIButton moreInfoExitBtn;
	public UIButton moreGamesBtn;

	public UIButton moreFacebookButton;
	public UIButton moreTwitterButton;
	public UIButton moreWebsiteButton;
	public UIButton moreRateThisButton;

	// level intro

	public UIPanel levelIntroPanel;

	public UIButton introStartGameBtn;
	public UIButton introRulesBtn;

	public UIButton introMainMenuBtn;

	public SpriteText introLevelTitleText;
	public SpriteText introLevelScenarioText;

	public SpriteBase introStar1Full;
	public SpriteBase introStar1Empty;
	public SpriteBase introStar2Full;
	public SpriteBase introStar2Empty;
	public SpriteBase introStar3Full;
	public SpriteBase introStar3Empty;

	// win screen

	public UIPanel winPanel;

	public UIButton nextLevelBtn;
	public UIButton winMainMenuBtn;

	/// <summary>
	/// One icon per level, matched to thePuzzle.id by position; ShowWinScreen activates only the
	/// entry at that index.
	/// </summary>
	public GameObject[] winLevelIcons;
	
	public SpriteText winLevelTitleText;

	public SpriteBase star1Full;
	public SpriteBase star1Empty;
	public SpriteBase star2Full;
	public SpriteBase star2Empty;
	public SpriteBase star3Full;
	public SpriteBase star3Empty;

	// game controls

	public UIPanel gameControlsPanel;

	/// <summary>
	/// The arrow and outline are placed each LateUpdate from the selected entity's tipOfHead and
	/// outlineOffset, and hidden when nothing is selected.
	/// </summary>
	public PackedSprite selectorArrow;
	public SpriteBase selectorOutline;
	public Color selectedEntityColor;
	/// <summary>
	/// Both flags are private and never reassigned, so as written only the outline is used and
	/// entities are never tinted with selectedEntityColor.
	/// </summary>
	private bool colorSelectedEntity = false;
	private bool outlineSelectedEntity = true;

	public UIButton boardOnBtn;
	public UIButton boardOffBtn;
	public UIButton selectorBtn;
	public UIButton shipItBtn;
	public UIButton pauseBtn;
	public UIButton retryBtn;

	public SpriteText movesText;

	// violation

	public UIPanel ruleViolationPanel;

	public GameObject ruleViolationFrame;
	public SpriteText messageText;

	//earn coins (check above)
		
	// pause menu

	public UIPanel pausePanel;

	public UIButton rulesBtn;
	public UIButton helpBtn;
	public UIButton hintBtn;
	public UIButton menuBtn;
	public UIButton pausedAudioOnBtn;
	public UIButton pausedAudioOffBtn;
	public UIButton unpauseBtn;

	// rules

	public UIPanel rulesPanel;

	public UIButton exitRulesBtn;
	/// <summary>
	/// rulesFrames and rulesTexts are indexed alongside rulesContainers in ShowRulesPanel, so both
	/// must be at least as long as rulesContainers.
	/// </summary>
	public GameObject[] rulesFrames;
	public GameObject[] rulesContainers;
	public SpriteText[] rulesTexts;
	
	/// <summary>
	/// Records which panel was current when the rules opened, so closing them returns to the level
	/// intro or else to the pause menu.
	/// </summary>
	private UIPanelBase rulesPreviousPanel;

	// help

	public UIPanel helpPanel;

	public UIButton exitHelpBtn;

	// earn coins

	public UIPanel earnCoinsPanel;

	public UIButton loadVideoBtn;
	public UIButton watchVideoBtn;
	public UIButton exitEarnCoinsBtn;

	public GameObject loadingVideoIcon;

	public SpriteText earnCoinsMessageTxt;
	public SpriteText earnCoinsBalance;
	
	// hints

	public UIPanel hintPurchasePanel;

	public UIButton coinBalanceBtn;
	public SpriteText hintPurchaseCoinsBalance;

	public UIButton buy1HintBtn;
	public UIButton buy2HintBtn;
	public UIButton buy3HintBtn;
	public UIButton buy4HintBtn;
	public UIButton buy5HintBtn;

	public UIButton buy1HintPriceBtn;
	public UIButton buy2HintPriceBtn;
	public UIButton buy3HintPriceBtn;
	public UIButton buy4HintPriceBtn;
	public UIButton buy5HintPriceBtn;
	public SpriteText buy1HintTxt;
	public SpriteText buy2HintTxt;
	public SpriteText buy3HintTxt;
	public SpriteText buy4HintTxt;
	public SpriteText buy5HintTxt;

	public UIButton exitHintPurchaseBtn;

	// hint playback

	public UIPanel hintPlaybackPanel;

	public UIButton exitHintPlaybackBtn;

	// private refs

	private Puzzle thePuzzle;
	/// <summary>
	/// Set by OnEntitySelected and never cleared here; UpdateSelectedEntityMoveBtn reads its zone,
	/// so a move or vehicle-transfer event before any selection dereferences null.
	/// </summary>
	private Entity selectedEntity;

	// slide to play vars

	private bool slideToPlayIsDragging = false;
	/// <summary>
	/// Update moves the slider toward this point at 2500 units per second whenever it is not being
	/// dragged; Awake sets it to the left end and a release resets it there.
	/// </summary>
	private Vector3 slideToPlayTargetPos;
	private float slideToPlayLeftPos;
	private float slideToPlayRightPos;

	// level select shite

	private LevelGalleryDial levelGalleryDial;

	// color changey backgrounds

	public Color menuBgTargetColor;

	/// <summary>
	/// Update blends menuBG toward menuBgTargetColor by 1% of the remaining gap each frame, so a
	/// gap of 1.0 becomes 0.99 after one frame and about 0.37 after 100 frames.
	/// </summary>
	public Color menuBgColorMainMenu;
	public Color menuBgColorMoreInfo;
	public Color menuBgColorLevelSelect;

	// what shows in main if not skipping menu (always on start, false when start button pressed)
	private bool hasShownPlayMenu = false;

	// text formats

	private const string coinsBalanceFormat = "COINS: {0}";
	/// <summary>
	/// The challenge format strings fill in used and par values; UpdateMoveCounter picks one by the
	/// puzzle's challenge type.
	/// </summary>
	private const string strTimeTaken = "TIME: {0}   MAX: {1}";
	private const string strMovesMade = "MOVES: {0}   PAR: {1}";

	private const string buy1HintFormat = "{0}";
	private const string buy2HintFormat = "{0}";
	private const string buy3HintFormat = "{0}";
	private const string buy4HintFormat = "{0}";
	private const string buy5HintFormat = "{0}";

	private const string cantAffordThisEarnCoinsFormat = "YOU NEED MORE COINS TO UNLOCK THIS.\n\nEARN FREE COINS BY WATCHING A VIDEO BELOW.";
	private const string earnCoinsFormat = "EARN FREE COINS BY WATCHING A VIDEO BELOW.";
	private const string adRequestErrorFormat = "AN ERROR OCCURRED\n\n{0}";
	private const string adNotAvailableFormat = "NO VIDEO AVAILABLE RIGHT NOW.\n\nPLEASE TRY AGAIN SOON.";
	private const string adAvailableFormat = "A VIDEO HAS LOADED AND IS READY TO PLAY.";
	/// <summary>
	/// Both counters reset when a video becomes available or when the no-fill coin grant is paid in
	/// OnRewardedAdNotAvailable.
	/// </summary>
	private int numRewardedVideoNotAvailable = 0;
	private int numRewardedVideoManualRequested = 0;

	// enums

	private enum FetchRewardVideoState
	{
		/// <summary>
		/// CanLoad shows the load button, Loaded shows the watch button, and Loading and Watching
		/// both show only the spinner icon.
		/// </summary>
		CanLoad,
		Loading,
		Loaded,
		Watching
	}

	// god tier optimisations

	private Vector3 v3 = new Vector3(0.0f, 0.0f, 0.0f);
	/// <summary>
	/// v3 is reused by LateUpdate so positioning the intro puzzle allocates no new vector per
	/// frame; flipVector mirrors a button on x by negating its horizontal scale.
	/// </summary>
	private Vector3 flipVector = new Vector3(-1.0f, 1.0f, 1.0f);

	//init

	private void Awake()
	{
		//cache reposition target for slide to play button
		slideToPlayLeftPos = slideToPlayBtn.transform.localPosition.x;
		// The right stop is the mirror of the left stop around x = 0: a button starting at x =
		// -200 can slide between -200 and 200.
		slideToPlayRightPos = - slideToPlayBtn.transform.localPosition.x;
		slideToPlayTargetPos.x = slideToPlayLeftPos;
		slideToPlayTargetPos.y = slideToPlayBtn.transform.localPosition.y;
		slideToPlayTargetPos.z = slideToPlayBtn.transform.localPosition.z;

		//get here to save time later
		levelGalleryDial = GetComponent<LevelGalleryDial>();
	}

	// Use this for initialization

	private void Start()
	{
		// button callbacks
		
		audioOnBtn.SetInputDelegate(AudioToggleButtonDelegate);
		// Both buttons of a pair share one delegate, which reads the stored setting to decide
		// which way to toggle.
		audioOffBtn.SetInputDelegate(AudioToggleButtonDelegate);
		
		slideToPlayBtn.SetInputDelegate(SlideToPlayButtonDelegate);
		moreInfoBtn.SetInputDelegate(MoreInfoButtonDelegate);
		
		moreInfoExitBtn.SetInputDelegate(ReturnToMainMenuButtonDelegate);
		moreGamesBtn.SetInputDelegate(MoreGamesButtonDelegate);

		moreFacebookButton.SetInputDelegate(MoreFacebookButtonDelegate);
		moreTwitterButton.SetInputDelegate(MoreTwitterButtonDelegate);
		moreWebsiteButton.SetInputDelegate(MoreWebsiteButtonDelegate);
		moreRateThisButton.SetInputDelegate(MoreRateThisButtonDelegate);

		//levelSelectBtns were set in their JIT load function

		boardOnBtn.SetInputDelegate(BoardButtonDelegate);
		boardOffBtn.SetInputDelegate(BoardButtonDelegate);
		selectorBtn.SetInputDelegate(SelectorButtonDelegate);
		shipItBtn.SetInputDelegate(ShipItButtonDelegate);
		pauseBtn.SetInputDelegate(PauseButtonDelegate);
		retryBtn.SetInputDelegate(RetryLevelButtonDelegate);

		rulesBtn.SetInputDelegate(ShowRulesButtonDelegate);
		helpBtn.SetInputDelegate(ShowHelpButtonDelegate);
		hintBtn.SetInputDelegate(ShowHintButtonDelegate);
		menuBtn.SetInputDelegate(AbortGameToMenuButtonDelegate);

		pausedAudioOnBtn.SetInputDelegate(PausedAudioToggleButtonDelegate);
		pausedAudioOffBtn.SetInputDelegate(PausedAudioToggleButtonDelegate);
		unpauseBtn.SetInputDelegate(UnPauseButtonDelegate);

		exitRulesBtn.SetInputDelegate(HideRulesButtonDelegate);
		exitHelpBtn.SetInputDelegate(ReturnToPauseMenuButtonDelegate);

		coinBalanceBtn.SetInputDelegate(CoinBalanceButtonDelegate);

		buy1HintBtn.SetInputDelegate(Buy1HintButtonDelegate);
		buy2HintBtn.SetInputDelegate(Buy2HintButtonDelegate);
		buy3HintBtn.SetInputDelegate(Buy3HintButtonDelegate);
		buy4HintBtn.SetInputDelegate(Buy4HintButtonDelegate);
		buy5HintBtn.SetInputDelegate(Buy5HintButtonDelegate);

		buy1HintPriceBtn.SetInputDelegate(Buy1HintButtonDelegate);
		buy2HintPriceBtn.SetInputDelegate(Buy2HintButtonDelegate);
		buy3HintPriceBtn.SetInputDelegate(Buy3HintButtonDelegate);
		buy4HintPriceBtn.SetInputDelegate(Buy4HintButtonDelegate);
		buy5HintPriceBtn.SetInputDelegate(Buy5HintButtonDelegate);

		exitHintPurchaseBtn.SetInputDelegate(UnPauseButtonDelegate);

		exitHintPlaybackBtn.SetInputDelegate(ExitHintButtonDelegate);

		exitEarnCoinsBtn.SetInputDelegate(ExitEarnCoinsButtonDelegate);

		nextLevelBtn.SetInputDelegate(NextLevelButtonDelegate);
		winMainMenuBtn.SetInputDelegate(ReturnToMainMenuButtonDelegate);

		loadVideoBtn.SetInputDelegate(LoadVideoButtonDelegate);
		watchVideoBtn.SetInputDelegate(WatchVideoButtonDelegate);

		introStartGameBtn.SetInputDelegate(LevelIntroStartGameButtonDelegate);
		introRulesBtn.SetInputDelegate(ShowRulesButtonDelegate);
		introMainMenuBtn.SetInputDelegate(ReturnToMainMenuButtonDelegate);

		// Called before the rule frames and puzzles are hidden below; on a first launch it shows
		// the start screen unless the debug skip flag sends it straight to level select.
		ShowMainMenu();

		//hide inactive rule frames
		var rules = inactiveRules.GetComponentsInChildren(typeof(PuzzleRule), true);
		// The true argument to GetComponentsInChildren includes inactive rules, so every parked
		// rule has its FrameA and FrameB renderers switched off.
		foreach(PuzzleRule r in rules)
		{
			Transform FrameA = r.transform.Find("FrameA");
			Transform FrameB = r.transform.Find("FrameB");

			if (FrameA)
				FrameA.GetComponent<Renderer>().enabled = false;

			if (FrameB)
				FrameB.GetComponent<Renderer>().enabled = false;
		}

		inactiveRules.gameObject.SetActive(false);

		// always keep the levels turned off at start
		// levels are stored remotely in the inactive trash can, and fetched as needed
		foreach(Puzzle l in levelPuzzles)
			l.gameObject.SetActive(false);

		// The container stays active while each puzzle inside it is inactive, so LoadPuzzle only
		// needs to toggle one level's GameObject.
		inactivePuzzles.gameObject.SetActive(true);

		// Music and sound effects start in the state saved in GameOptions.
		if (GameOptions.instance.IsAudioEnabled())
		{
			Music.instance.Play();
			sfx.enabled = true;
		}
		else
		{
			Music.instance.Stop();
			sfx.enabled = false;
		}
	}
	
	//use update for updating stuff which must occur at frame-time based on input
	
	private void Update()
	{
		// always auto transition to target color
		menuBG.SetColor( Color.Lerp( menuBG.color, menuBgTargetColor, 0.01f ) );
		
		// move slider val if not manually adjusting
		if (!slideToPlayIsDragging)
			slideToPlayBtn.transform.localPosition = Vector3.MoveTowards(slideToPlayBtn.transform.localPosition, slideToPlayTargetPos, 2500.0f * Time.deltaTime);
	}
	
	//use late update for non-input stuff which should keep lerping objects until they stop moving

	private void LateUpdate()
	{
		// keep level running in the background
		if (thePuzzle != null && panelManager1.CurrentPanel == levelIntroPanel)
		{
			// While the intro panel is current, the loaded puzzle follows the panel's x and y,
			// keeping its own z, so the level moves with the sliding intro screen.
			v3.x = levelIntroPanel.transform.position.x;
			v3.y = levelIntroPanel.transform.position.y;
			v3.z = thePuzzle.transform.position.z;
			thePuzzle.transform.position = v3;
		}
		
		// With a selection the arrow and outline are repositioned every frame after movement has
		// run; with none, both are hidden.
		if (selectedEntity != null)
		{
			selectorArrow.Hide(false);
			selectorOutline.Hide(!outlineSelectedEntity);
			
			// A zero y component in the rotation quaternion means the entity is not turned about
			// Y; otherwise the x offsets are mirrored so the arrow and outline stay over a flipped
			// sprite.
			if(selectedEntity.transform.localRotation.y == 0.0f)
			{
				selectorArrow.transform.position = new Vector3(	selectedEntity.transform.position.x + selectedEntity.tipOfHead.x,
				                                               		selectedEntity.transform.position.y + selectedEntity.tipOfHead.y + ( selectorArrow.height / 2.0f ),
				                                               		selectorArrow.transform.position.z );
				
				// The outline sits 0.1 behind the entity on z and copies its rotation below, so it
				// frames the sprite from behind.
				selectorOutline.transform.position = new Vector3(	selectedEntity.transform.position.x + selectedEntity.outlineOffset.x,
				                                                 	selectedEntity.transform.position.y + selectedEntity.outlineOffset.y,
				                                                 	selectedEntity.transform.position.z + 0.1f );
			}
			else
			{
				selectorArrow.transform.position = new Vector3( 	selectedEntity.transform.position.x - selectedEntity.tipOfHead.x,
				                                               		selectedEntity.transform.position.y + selectedEntity.tipOfHead.y + ( selectorArrow.height / 2.0f ),
				                                               		selectorArrow.transform.position.z );
				
				selectorOutline.transform.position = new Vector3(	selectedEntity.transform.position.x - selectedEntity.outlineOffset.x,
				                                                 	selectedEntity.transform.position.y + selectedEntity.outlineOffset.y,
				                                                 	selectedEntity.transform.position.z + 0.1f );
			}
			
			selectorOutline.transform.rotation = selectedEntity.transform.rotation;
		}
		else
		{
			selectorArrow.Hide(true);
			selectorOutline.Hide(true);
		}
	}
	
	//load and unload puzzle data, also load level's unseen rules

	public void AttemptLoadPuzzle(int selectedLevelIndice)
	{
		// shortcut for if already unlocked
		if (GameOptions.instance.IsPuzzleUnlocked(selectedLevelIndice))
		{
			// Unlocked levels load for free; locked levels cost COST_PER_LEVEL_UNLOCK coins,
			// deducted and unlocked before loading; otherwise the earn-coins panel opens with an
			// automatic video request and the can't-afford message.
			LoadPuzzle(selectedLevelIndice);
		}
		// need to pay
		else if (GameOptions.instance.GetCoins() >= Constants.COST_PER_LEVEL_UNLOCK)
		{
			GameOptions.instance.SubtractCoins(Constants.COST_PER_LEVEL_UNLOCK);
			GameOptions.instance.SetPuzzleUnlocked(selectedLevelIndice, true);
			LoadPuzzle(selectedLevelIndice);
		}
		// cant afford
		else
		{
			ShowEarnCoinsPanel(true, true);
		}
	}

	/// <summary>
	/// Always unloads the current level first so at most one puzzle is active; the index is
	/// clamped, so with ten levels 12 loads index 9 and -1 loads index 0, and that clamped value is
	/// saved as the selected level.
	/// </summary>
	private void LoadPuzzle(int puzzleid)
	{
		UnloadPuzzle();
						
		puzzleid = Mathf.Clamp(puzzleid,0,levelPuzzles.Length-1);
		GameOptions.instance.SetSelectedLevel(puzzleid);
		thePuzzle = levelPuzzles[puzzleid];

		// enable puzzle and recursivly enable all texture assets
		thePuzzle.gameObject.SetActive(true);
		// The level's GameObject is activated before its sprite atlases and Load run, so children
		// are enabled when they are set up.
		UniversalSpriteAtlasLoader.instance.LoadChildSpriteAtlases(thePuzzle.transform,string.Empty,string.Empty);	
		thePuzzle.Load();

		// The debug flag skips the intro screen and goes straight to game controls.
		if (GameOptions.instance.dbgSkipPuzzleIntro)
			ShowGameControls();
		else
			ShowPuzzleIntro();
	}

	/// <summary>
	/// Safe to call with nothing loaded; releases the level's atlases tagged "JITTexture",
	/// deactivates it, and clears thePuzzle so later null checks see no level.
	/// </summary>
	private void UnloadPuzzle()
	{
		if (thePuzzle != null)
		{
			UniversalSpriteAtlasLoader.instance.UnLoadChildSpriteAtlases(thePuzzle.transform,"JITTexture");
			thePuzzle.gameObject.SetActive(false);

			thePuzzle = null;
		}
	}

	//load and unload hints

	private void LoadHint(int extent)
	{
		// Both hint helpers do nothing without a loaded level; extent is the count chosen on the
		// hint purchase panel, 1 to 5.
		if (thePuzzle == null)
			return;

		thePuzzle.BeginHintMode(extent);
	}

	private void UnloadHint()
	{
		if (thePuzzle == null)
			return;

		thePuzzle.EndHintMode();
	}

	//reset after playback which may contain resets

	public void OnHintPlaybackComplete()
	{
		// Ends hint mode and returns to game controls, except when the win screen is current,
		// since the playback may have finished the level.
		UnloadHint();
		
		if(panelManager1.CurrentPanel != winPanel) // hints are not usable after winning
			ShowGameControls();
	}

	/// <summary>
	/// Only one rule is shown at a time: any earlier rule in the frame is parked back in
	/// inactiveRules, and a repeat call restarts the five-second auto-hide.
	/// </summary>
	public void AnnounceRuleViolation(PuzzleRule violation)
	{
		HideRuleViolation ();

		while(ruleViolationFrame.transform.childCount > 0)
		{
			Transform t1 = ruleViolationFrame.transform.GetChild(0);
			t1.parent = inactiveRules;
		}

		messageText.Text = violation.ruleString;

		// The rule object itself is reparented into the frame, so it leaves wherever it was
		// before, including a rules panel container.
		violation.transform.parent = ruleViolationFrame.transform;
		
		Transform t2 = violation.transform.Find("FrameA");
		// Offsetting by the negated FrameA position puts the rule's FrameA at the frame's origin,
		// with z -1 drawing it in front.
		violation.transform.localPosition = new Vector3(-t2.localPosition.x,-t2.localPosition.y,-1.0f);
		violation.gameObject.SetActive(true);

		
		panelManager2.BringIn(ruleViolationPanel);

		// Cancelling first means the banner hides five seconds after the most recent violation,
		// not the first.
		CancelInvoke("HideRuleViolation");
		Invoke("HideRuleViolation",5.0f);
	}
	
	// always cancels hide rule calls so only one rule is ever shown at a time

	private void HideRuleViolation()
	{
		// The banner is brought in by panelManager2, but both managers are checked so it is
		// dismissed from whichever one holds it.
		CancelInvoke("HideRuleViolation");
		
		if(panelManager1.CurrentPanel == ruleViolationPanel)
			panelManager1.Dismiss();
		
		if(panelManager2.CurrentPanel == ruleViolationPanel)
			panelManager2.Dismiss();
	}

	//update gui whenever an event occurs in game

	public void OnEntitySelected(Entity e)
	{
		// Reselecting the same entity does nothing; otherwise the previous tint is cleared when
		// tinting is on, and the new entity's UIButton supplies the outline sprite.
		if (selectedEntity != e)
		{
			if(selectedEntity != null)
			{
				if(colorSelectedEntity)
				{
					UIButton btn = selectedEntity.gameObject.GetComponent<UIButton>();
					btn.SetColor(Color.white);
				}
			}
			
			selectedEntity = e;
			
			if(colorSelectedEntity || outlineSelectedEntity)
			{
				UIButton btn = selectedEntity.gameObject.GetComponent<UIButton>();
				
				if(colorSelectedEntity)
					btn.SetColor(selectedEntityColor);
				
				if(outlineSelectedEntity)
				{
					// The outline copies the button's sprite, is drawn black and scaled by the
					// entity's outlineScale; LateUpdate then keeps it positioned.
					selectorOutline.Hide(false);
					selectorOutline.Copy(btn);
					selectorOutline.SetColor(Color.black);
					selectorOutline.transform.localScale = selectedEntity.outlineScale;
				}
				else
				{
					selectorOutline.Hide(true);
				}
			}

			UpdateSelectedEntityMoveBtn();
		}
	}

	/// <summary>
	/// A move or vehicle transfer can change the selected entity's zone, so the board button is
	/// recomputed; both require a prior selection.
	/// </summary>
	public void OnEntityMoved(Entity e)
	{
		UpdateSelectedEntityMoveBtn();
	}

	public void OnVehicleTransfer()
	{
		UpdateSelectedEntityMoveBtn();
	}
	
	//ensure board toggling button faces the right way and is visible

	private void UpdateSelectedEntityMoveBtn()
	{
		//disable / enable vehicle move buttons
		
		if(selectedEntity.GetZone().code == Zone.Code.Vehicle)
		{
			// An entity in the vehicle gets the board-off button, mirrored unless the vehicle is
			// at the fore shore; an entity on a shore gets board-on, mirrored unless that shore is
			// the fore shore.
			boardOnBtn.Hide(true);
			boardOffBtn.Hide(false);
			
			if(thePuzzle.vehicle.shore.code == Zone.Code.ForeShore)
				boardOffBtn.transform.localScale = Vector3.one;
			
			else
				boardOffBtn.transform.localScale = flipVector;
		}
		
		else
		{
			boardOnBtn.Hide(false);
			boardOffBtn.Hide(true);
			
			if(selectedEntity.GetZone().code == Zone.Code.ForeShore)
				boardOnBtn.transform.localScale = Vector3.one;
			
			else
				boardOnBtn.transform.localScale = flipVector;
		}
	}

	/// <summary>
	/// Challenge types other than moves and time leave the text unchanged; every call also clears
	/// any rule-violation banner, so the next counted move dismisses it.
	/// </summary>
	public void UpdateMoveCounter()
	{
		if (thePuzzle.Challenge == Puzzle.ChallengeType.NumMoves)
			movesText.Text = string.Format(strMovesMade, thePuzzle.GetNumMovesUsed(), thePuzzle.GetNumMovesPar());
		else if(thePuzzle.Challenge == Puzzle.ChallengeType.TimeTaken)
			movesText.Text = string.Format(strTimeTaken, thePuzzle.GetTimeTaken(), thePuzzle.GetTimeTakenPar());

		HideRuleViolation();
	}

	//analytics erryone

	public void AnnounceWin()
	{
		// Analytics receive the attempt, move, star and control-usage counts before the rating
		// counter is bumped and the win screen shown.
		Flurry.OnLevelCompleted(thePuzzle.id,
		                        thePuzzle.GetNumAttempts(),
		                        thePuzzle.GetNumMovesUsed(),
		                        thePuzzle.GetNumStarsWon(),
		                        thePuzzle.GetDidUseButtonControls(),
		                        thePuzzle.GetDidUseDragControls(),
		                        thePuzzle.GetDidUseTapControls());

		rateThisApp.IncrementSignificantEventCounter(false);

		ShowWinScreen();
	}

	/// <summary>
	/// The level-started event is sent only here, so with the debug intro skip no start event is
	/// recorded.
	/// </summary>
	private void LevelIntroStartGameButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			Flurry.OnLevelStarted(thePuzzle.id);
			ShowGameControls();
		}
	}

	/// <summary>
	/// Returns to the level intro when the rules were opened from it; from any other panel the
	/// rules close to the pause menu.
	/// </summary>
	private void HideRulesButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			if(rulesPreviousPanel == levelIntroPanel)
				ShowPuzzleIntro();

			else
				ShowPauseMenu();
		}
	}

	/// <summary>
	/// The three control buttons mark that button controls were used before acting, which
	/// AnnounceWin later reports.
	/// </summary>
	private void BoardButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			thePuzzle.SetDidUseButtonControls(true);
			thePuzzle.MoveSelectedEntity();
		}
	}

	private void SelectorButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			thePuzzle.SetDidUseButtonControls(true);
			thePuzzle.SelectNextEntity();
		}
	}

	private void ShipItButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			thePuzzle.SetDidUseButtonControls(true);
			thePuzzle.ShipIt();
		}
	}

	/// <summary>
	/// Retry is left to the puzzle; this screen stays on game controls.
	/// </summary>
	private void RetryLevelButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			thePuzzle.Retry();
		}
	}

	private void PauseButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			ShowPauseMenu();
		}
	}
	
	//UnPauseButton is first used in HintOptions, then again out of it when all done

	private void UnPauseButtonDelegate(ref POINTER_INFO ptr)
	{
		// Also wired to the hint purchase exit button, so leaving that panel returns straight to
		// game controls.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			ShowGameControls();
		}
	}

	/// <summary>
	/// Forwards the same pointer info, which is already a press, so the pause delegate's own check
	/// passes and the pause menu opens.
	/// </summary>
	private void ReturnToPauseMenuButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			PauseButtonDelegate(ref ptr);
		}
	}

	/// <summary>
	/// Ends hint mode before leaving playback so the level is not left in hint mode.
	/// </summary>
	private void ExitHintButtonDelegate(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			UnloadHint();
			ShowGameControls();
		}
	}

	private void ExitEarnCoinsButtonDelegate(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			HideEarnCoinsPanel();
		}
	}
	
	//the rules whichever you want

	private void ShowRulesButtonDelegate(ref POINTER_INFO ptr)
	{
		// Shared by the pause menu and the level intro; ShowRulesPanel records which one was
		// current for the return trip.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			Flurry.OnViewRules(thePuzzle.id);
			ShowRulesPanel();
		}
	}
	
	//help not for the smart ppl

	private void ShowHelpButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			Flurry.OnViewHelp(thePuzzle.id);
			ShowHelpPanel();
		}
	}
	
	//hints pls

	private void ShowHintButtonDelegate(ref POINTER_INFO ptr)
	{ 
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			ShowHintPurchasePanel();
		}
	}

	/// <summary>
	/// Opens the earn-coins panel with an automatic video request but without the can't-afford
	/// message.
	/// </summary>
	private void CoinBalanceButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			ShowEarnCoinsPanel(true, false);
		}
	}

	/// <summary>
	/// Each hint button and its price button call OnAttemptLoadHint with the same extent, 1 to 5.
	/// </summary>
	private void Buy1HintButtonDelegate(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			OnAttemptLoadHint(1);
		}
	}

	private void Buy2HintButtonDelegate(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			OnAttemptLoadHint(2);
		}
	}

	private void Buy3HintButtonDelegate(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			OnAttemptLoadHint(3);
		}
	}

	private void Buy4HintButtonDelegate(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			OnAttemptLoadHint(4);
		}
	}

	private void Buy5HintButtonDelegate(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			OnAttemptLoadHint(5);
		}
	}

	/// <summary>
	/// The abort event is sent before UnloadPuzzle because unloading clears thePuzzle, whose id and
	/// attempts it reports.
	/// </summary>
	private void AbortGameToMenuButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			Flurry.OnLevelAborted(thePuzzle.id,thePuzzle.GetNumAttempts());

			UnloadPuzzle();

			Advertise.ShowAdvert();

			ShowMainMenu();
		}
	}

	//toggle sound when paused in game

	private void PausedAudioToggleButtonDelegate(ref POINTER_INFO ptr)
	{
		// Flips the stored setting, starts or stops music and effects, and swaps which paused
		// audio button is visible, then plays the button sound.
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			if(GameOptions.instance.IsAudioEnabled())
			{
				GameOptions.instance.SetAudioSetting(false);
				Music.instance.Stop();
				sfx.enabled = false;
				
				pausedAudioOnBtn.gameObject.SetActive(false);
				pausedAudioOffBtn.gameObject.SetActive(true);
			}
			else
			{
				GameOptions.instance.SetAudioSetting(true);
				Music.instance.Play();
				sfx.enabled = true;

				pausedAudioOnBtn.gameObject.SetActive(true);
				pausedAudioOffBtn.gameObject.SetActive(false);
			}

			sfx.PlayButtonPress();
		}
	}

	/// <summary>
	/// An advert is shown only when no rating prompt appears; the next level wraps, so with ten
	/// levels finishing level 9 attempts level 0, and a locked next level may cost coins.
	/// </summary>
	private void NextLevelButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			// rate app before you really want to leave
			if (rateThisApp.AskForRating("WinScreenNextLevel", false) == false)
				Advertise.ShowAdvert();

			// go to next level
			if (thePuzzle.id < levelPuzzles.Length - 1)
				AttemptLoadPuzzle(thePuzzle.id + 1);
			else
				AttemptLoadPuzzle(0);
		}
	}
	
	//more info follows

	private void MoreFacebookButtonDelegate(ref POINTER_INFO ptr)
	{
		// Each link button plays the press sound and logs an analytics event before opening its
		// page in the platform browser.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			sfx.PlayButtonPress();
			Flurry.OnViewFacebook();
			Application.OpenURL("http://www.facebook.com/SampleStudioHQ");
		}
	}
	
	private void MoreTwitterButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			sfx.PlayButtonPress();
			Flurry.OnViewTwitter();
			Application.OpenURL("http://twitter.com/SampleStudioHQ");
		}
	}
	
	private void MoreGamesButtonDelegate(ref POINTER_INFO ptr)
	{    
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			sfx.PlayButtonPress();
			Flurry.OnViewMoreInfoMoreGames();
			Application.OpenURL("http://www.samplestudio.example/");
		}
	}
	
	private void MoreWebsiteButtonDelegate(ref POINTER_INFO ptr)
	{    
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			sfx.PlayButtonPress();
			Flurry.OnViewWebsite();
			Application.OpenURL("http://www.samplestudio.example/");
		}
	}
	
	/// <summary>
	/// The true argument differs from the win screen's false, so this explicit request may prompt
	/// where the automatic one would not.
	/// </summary>
	private void MoreRateThisButtonDelegate(ref POINTER_INFO ptr)
	{   
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			sfx.PlayButtonPress();
			rateThisApp.AskForRating("MoreInfo",true);
		}
	}

	//here's that info

	private void MoreInfoButtonDelegate(ref POINTER_INFO ptr)
	{
		// More info takes the main screen slot, while the shared menu chrome on panelManager2 is
		// dismissed.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			Flurry.OnViewMoreInfo();

			panelManager1.BringIn( moreInfoPanel );
			panelManager2.Dismiss();

			menuBgTargetColor = menuBgColorMoreInfo;
		}
	}

	//leaving play area which is a bit confusing

	private void ReturnToMainMenuButtonDelegate(ref POINTER_INFO ptr)
	{
		// Shared by the more-info exit, win screen and intro buttons; UnloadPuzzle tolerates no
		// level, so it also works from more info.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			Advertise.ShowAdvert();

			UnloadPuzzle ();
			ShowMainMenu();		 
		}
	}
	//sround
	private void AudioToggleButtonDelegate(ref POINTER_INFO ptr)
	{
		// Same toggle as the paused version but it updates the menu-chrome audio buttons.
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			if(GameOptions.instance.IsAudioEnabled())
			{
				GameOptions.instance.SetAudioSetting(false);
				Music.instance.Stop();
				sfx.enabled = false;

				audioOnBtn.gameObject.SetActive(false);
				audioOffBtn.gameObject.SetActive(true);
			}
			else
			{
				GameOptions.instance.SetAudioSetting(true);
				Music.instance.Play();
				sfx.enabled = true;

				audioOnBtn.gameObject.SetActive(true);
				audioOffBtn.gameObject.SetActive(false);
			}

			sfx.PlayButtonPress();
		}
	}

	//slide to play is a complex thing

	private void SlideToPlayButtonDelegate(ref POINTER_INFO ptr)
	{
		// While dragging, the button follows the pointer's world x clamped between the two stops,
		// and the flag stops Update from pulling it back.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
		{
			slideToPlayIsDragging = true;
			slideToPlayTargetPos = Camera.main.ScreenToWorldPoint(ptr.devicePos);
			slideToPlayTargetPos.x = Mathf.Clamp(slideToPlayTargetPos.x, slideToPlayLeftPos, slideToPlayRightPos);
			slideToPlayTargetPos.y = slideToPlayBtn.transform.localPosition.y;
			slideToPlayTargetPos.z = slideToPlayBtn.transform.localPosition.z;
			slideToPlayBtn.transform.localPosition = slideToPlayTargetPos;
		}
		else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
		{
			// Only a release that ends a drag can open the play menu, and only when the pointer is
			// at or past the right stop.
			if (slideToPlayIsDragging)
			{
				slideToPlayIsDragging = false;

				if (Camera.main.ScreenToWorldPoint(ptr.devicePos).x >= slideToPlayRightPos)
				{
					ShowPlayMenu();
				}
			}

			// Every release resets the target to the left stop, so Update slides the button home
			// after a failed or successful slide.
			slideToPlayTargetPos.x = slideToPlayLeftPos;
			slideToPlayTargetPos.y = slideToPlayBtn.transform.localPosition.y;
			slideToPlayTargetPos.z = slideToPlayBtn.transform.localPosition.z;
		}
	}

	/// <summary>
	/// Once the play menu has been shown, or with the debug start-screen skip, any request for the
	/// main menu goes straight to level select.
	/// </summary>
	private void ShowMainMenu()
	{
		// initial main menu is diff from return to main menu
		// main menu always slides towards the respective post
		if (hasShownPlayMenu || GameOptions.instance.dbgSkipStartScreen)
		{
			ShowPlayMenu();
		}
		else
		{
			// The panel is moved to its start offset only when it is not already current, so a
			// panel already on screen does not jump before BringIn.
			if (panelManager1.CurrentPanel != mainMenuPanel)
				mainMenuPanel.transform.localPosition = new Vector3(0.0f, -800.0f, 0.0f);

			// state machine for screens is managed by panel mgr #1
			panelManager1.BringIn( mainMenuPanel );
			
			ShowMenuCommon();
			
			menuBgTargetColor = menuBgColorMainMenu;			
		}
	}

	/// <summary>
	/// Sets hasShownPlayMenu, which makes later ShowMainMenu calls come here instead of the start
	/// screen.
	/// </summary>
	private void ShowPlayMenu()
	{
		hasShownPlayMenu = true;

		if (panelManager1.CurrentPanel != levelSelectPanel)
			levelSelectPanel.transform.localPosition = new Vector3(0.0f, -1000.0f, 0.0f);

		// state machine for screens is managed by panel mgr #1
		panelManager1.BringIn( levelSelectPanel );
		
		// use the level gallery dial to setup for first paint
		levelGalleryDial.SetSelectedLevel( GameOptions.instance.GetSelectedLevel() );
		// The dial is set to the stored selected level before drawing, so level select opens on
		// the last level loaded.
		levelGalleryDial.DrawButtons(true);

		ShowMenuCommon();
	
		menuBgTargetColor = menuBgColorLevelSelect;
		pauseMenuBG.gameObject.SetActive(false);
	}

	/// <summary>
	/// The only screen that shows the top banner; it also requests an advert for later display.
	/// </summary>
	private void ShowGameControls()
	{
		Advertise.ShowTopOfScreenBanner(true);
		Advertise.RequestAdvert();

		if (panelManager1.CurrentPanel != gameControlsPanel)
			gameControlsPanel.transform.localPosition = new Vector3(0.0f, -1500.0f, 0.0f);


		panelManager1.BringIn( gameControlsPanel );
		// Dismisses whatever panelManager2 holds, the menu chrome or the violation banner.
		panelManager2.Dismiss(); // kick away menu common who doesn't know she should already be gone oh my god
		
		menuBgTargetColor = Color.black;
		pauseMenuBG.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides the banner and brings in the shared menu chrome, setting its audio buttons to match
	/// the stored setting.
	/// </summary>
	private void ShowMenuCommon()
	{
		Advertise.HideTopOfScreenBanner();

		if (panelManager2.CurrentPanel != menuCommonPanel)
			menuCommonPanel.transform.localPosition = new Vector3(0.0f, 800.0f, 0.0f);

		panelManager2.BringIn( menuCommonPanel );
		
		// move audio icon
		pauseMenuBG.gameObject.SetActive(false);
		if(GameOptions.instance.IsAudioEnabled())
		{
			audioOnBtn.gameObject.SetActive(true);
			audioOffBtn.gameObject.SetActive(false);
		}
		else
		{
			audioOnBtn.gameObject.SetActive(false);
			audioOffBtn.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Requests an advert, brings in the pause panel and its background, and syncs the paused audio
	/// buttons with the stored setting.
	/// </summary>
	private void ShowPauseMenu()
	{		
		Advertise.HideTopOfScreenBanner();
		Advertise.RequestAdvert();

		if (panelManager1.CurrentPanel != pausePanel)
			pausePanel.transform.localPosition = new Vector3(0.0f, 1500.0f, 0.0f);


		panelManager1.BringIn( pausePanel );
		
		pauseMenuBG.gameObject.SetActive(true);
	
		if(GameOptions.instance.IsAudioEnabled())
		{
			pausedAudioOnBtn.gameObject.SetActive(true);
			pausedAudioOffBtn.gameObject.SetActive(false);
		}
		else
		{
			pausedAudioOnBtn.gameObject.SetActive(false);
			pausedAudioOffBtn.gameObject.SetActive(true);		
		}
	}

	private void ShowHelpPanel()
	{
		Advertise.HideTopOfScreenBanner();

		panelManager1.BringIn( helpPanel );
		pauseMenuBG.gameObject.SetActive(true);
	}

	/// <summary>
	/// Every container is emptied back into inactiveRules first, so rules from an earlier visit or
	/// another level never linger.
	/// </summary>
	private void ShowRulesPanel()
	{
		Advertise.HideTopOfScreenBanner();

		for(int i=0;i<rulesContainers.Length;i++)
		{
			while(rulesContainers[i].transform.childCount > 0)
			{
				Transform t1 = rulesContainers[i].transform.GetChild(0);
				t1.parent = inactiveRules;
			}
		}

		// Read before BringIn, so this is the panel the rules were opened from.
		rulesPreviousPanel = panelManager1.CurrentPanel;

		if (panelManager1.CurrentPanel != rulesPanel)
			rulesPanel.transform.localPosition =  new Vector3(-2200.0f, 0.0f, 0.0f);


		panelManager1.BringIn( rulesPanel );
		pauseMenuBG.gameObject.SetActive(true);
		
		// Rules fill containers in order; with three rules and five containers, frames 0 to 2 are
		// shown and 3 and 4 hidden, and rules beyond the container count are not shown.
		PuzzleRule[] rules = thePuzzle.GetRules();
		
		for(int i=0;i<rulesContainers.Length;i++)
		{
			if(i < rules.Length)
			{
				Transform t1 = rules[i].transform.Find("FrameA");
				Transform t2 = rules[i].transform.Find("FrameB");
				
				// Indices that are powers of two other than 1 use FrameB: index 2 or 4 uses
				// FrameB, index 1, 3 or 5 uses FrameA.
				Transform FrameToParent = (Mathf.IsPowerOfTwo(i) && i != 1 ? t2 : t1);
				
				rulesTexts[i].Text = rules[i].ruleString;
				
				rules[i].transform.parent = rulesContainers[i].transform;
				rules[i].gameObject.SetActive(true);
				
				// A FrameB rule is offset by FrameB's position, a FrameA rule by the negated
				// FrameA position, both at z -1.
				if (FrameToParent == t2)
					rules[i].transform.localPosition = new Vector3(FrameToParent.localPosition.x,FrameToParent.localPosition.y,-1.0f);
				else
					rules[i].transform.localPosition = new Vector3(-FrameToParent.localPosition.x,-FrameToParent.localPosition.y,-1.0f);
				
				rulesFrames[i].SetActive(true);
			}
			else
			{
				rulesFrames[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Does nothing without a loaded level; otherwise shows the title, scenario and best star count
	/// for thePuzzle.id.
	/// </summary>
	private void ShowPuzzleIntro()
	{
		if (thePuzzle == null)
			return;

		Advertise.HideTopOfScreenBanner();

		if (panelManager1.CurrentPanel != levelIntroPanel)
			levelIntroPanel.transform.localPosition = new Vector3(2600.0f, 0.0f, 0.0f);

		panelManager1.BringIn( levelIntroPanel );
		panelManager2.Dismiss();
		
		menuBgTargetColor = Color.black;
		pauseMenuBG.gameObject.SetActive(false);
		
		introLevelTitleText.Text = Constants.GetLevelTitle(thePuzzle.id);
		introLevelScenarioText.Text = Constants.GetLevelScenario(thePuzzle.id);
		
		// Stars come from the stored best for this level: 3, 2 or 1 fill that many from the left,
		// and any other value, such as 0, shows all three empty.
		switch(GameOptions.instance.GetPuzzleCompletedStars(thePuzzle.id))
		{
		case 3:
			introStar1Full.gameObject.SetActive(true);
			introStar2Full.gameObject.SetActive(true);
			introStar3Full.gameObject.SetActive(true);
			introStar1Empty.gameObject.SetActive(false);
			introStar2Empty.gameObject.SetActive(false);
			introStar3Empty.gameObject.SetActive(false);
			break;
		case 2:
			introStar1Full.gameObject.SetActive(true);
			introStar2Full.gameObject.SetActive(true);
			introStar3Full.gameObject.SetActive(false);
			introStar1Empty.gameObject.SetActive(false);
			introStar2Empty.gameObject.SetActive(false);
			introStar3Empty.gameObject.SetActive(true);
			break;
		case 1:
			introStar1Full.gameObject.SetActive(true);
			introStar2Full.gameObject.SetActive(false);
			introStar3Full.gameObject.SetActive(false);
			introStar1Empty.gameObject.SetActive(false);
			introStar2Empty.gameObject.SetActive(true);
			introStar3Empty.gameObject.SetActive(true);
			break;
		default:
			introStar1Full.gameObject.SetActive(false);
			introStar2Full.gameObject.SetActive(false);
			introStar3Full.gameObject.SetActive(false);
			introStar1Empty.gameObject.SetActive(true);
			introStar2Empty.gameObject.SetActive(true);
			introStar3Empty.gameObject.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Shows the win panel with only the icon whose index equals thePuzzle.id, the level title and
	/// the stored star count.
	/// </summary>
	private void ShowWinScreen()
	{
		Advertise.HideTopOfScreenBanner();
		Advertise.RequestAdvert();

		if (panelManager1.CurrentPanel != winPanel)
			winPanel.transform.localPosition = new Vector3(0.0f, -1500.0f, 0.0f);


		panelManager1.BringIn( winPanel );
		
		// swap active level and hide others
		
		for(int i=0;i<winLevelIcons.Length;i++)
		{
			if(i != thePuzzle.id)
			{
				winLevelIcons[i].SetActive(false);
			}
			else
			{
				winLevelIcons[i].SetActive(true);
			}
		}

		winLevelTitleText.Text = Constants.GetLevelTitle(thePuzzle.id);
		
		// Same mapping as the intro: 2 stored stars show stars 1 and 2 full and star 3 empty.
		switch(GameOptions.instance.GetPuzzleCompletedStars(thePuzzle.id))
		{
		case 3:
			star1Full.gameObject.SetActive(true);
			star2Full.gameObject.SetActive(true);
			star3Full.gameObject.SetActive(true);
			star1Empty.gameObject.SetActive(false);
			star2Empty.gameObject.SetActive(false);
			star3Empty.gameObject.SetActive(false);
			break;
		case 2:
			star1Full.gameObject.SetActive(true);
			star2Full.gameObject.SetActive(true);
			star3Full.gameObject.SetActive(false);
			star1Empty.gameObject.SetActive(false);
			star2Empty.gameObject.SetActive(false);
			star3Empty.gameObject.SetActive(true);
			break;
		case 1:
			star1Full.gameObject.SetActive(true);
			star2Full.gameObject.SetActive(false);
			star3Full.gameObject.SetActive(false);
			star1Empty.gameObject.SetActive(false);
			star2Empty.gameObject.SetActive(true);
			star3Empty.gameObject.SetActive(true);
			break;
		default:
			star1Full.gameObject.SetActive(false);
			star2Full.gameObject.SetActive(false);
			star3Full.gameObject.SetActive(false);
			star1Empty.gameObject.SetActive(true);
			star2Empty.gameObject.SetActive(true);
			star3Empty.gameObject.SetActive(true);
			break;
		}
	}

	//update currency

	private void UpdateCurrencyText()
	{
		// use 2 texts
		hintPurchaseCoinsBalance.Text = string.Format(coinsBalanceFormat, GameOptions.instance.GetCoins());
		// Both the hint purchase and earn-coins balances are refreshed together, whichever panel
		// is visible.
		earnCoinsBalance.Text = string.Format(coinsBalanceFormat, GameOptions.instance.GetCoins());
	}

	// work out which buttons are for sure

	private void ShowHintPurchasePanel()
	{
		// Refreshes prices and balance, shows as many hint buttons as par / 4 allows, then brings
		// in the panel with the pause background.
		Advertise.HideTopOfScreenBanner();

		// Integer division: par 10 gives 2, showing buttons 1 and 2; par 22 gives 5; par 3 gives
		// 0, which falls to the default and shows all five.
		int hintsPerPurchase = thePuzzle.par / 4;

		UpdateCurrencyText();

		// equally set all costs
		buy1HintTxt.Text = string.Format(buy1HintFormat, thePuzzle.GetHintPrice(1));
		buy2HintTxt.Text = string.Format(buy2HintFormat, thePuzzle.GetHintPrice(2));
		buy3HintTxt.Text = string.Format(buy3HintFormat, thePuzzle.GetHintPrice(3));
		buy4HintTxt.Text = string.Format(buy4HintFormat, thePuzzle.GetHintPrice(4));
		buy5HintTxt.Text = string.Format(buy5HintFormat, thePuzzle.GetHintPrice(5));

		switch (hintsPerPurchase)
		{
		case 1:
			buy1HintBtn.gameObject.SetActive(true);
			buy2HintBtn.gameObject.SetActive(false);
			buy3HintBtn.gameObject.SetActive(false);
			buy4HintBtn.gameObject.SetActive(false);
			buy5HintBtn.gameObject.SetActive(false);
			break;

		case 2:
			buy1HintBtn.gameObject.SetActive(true);
			buy2HintBtn.gameObject.SetActive(true);
			buy3HintBtn.gameObject.SetActive(false);
			buy4HintBtn.gameObject.SetActive(false);
			buy5HintBtn.gameObject.SetActive(false);
			break;

		case 3:
			buy1HintBtn.gameObject.SetActive(true);
			buy2HintBtn.gameObject.SetActive(true);
			buy3HintBtn.gameObject.SetActive(true);
			buy4HintBtn.gameObject.SetActive(false);
			buy5HintBtn.gameObject.SetActive(false);
			break;

		case 4:
			buy1HintBtn.gameObject.SetActive(true);
			buy2HintBtn.gameObject.SetActive(true);
			buy3HintBtn.gameObject.SetActive(true);
			buy4HintBtn.gameObject.SetActive(true);
			buy5HintBtn.gameObject.SetActive(false);
			break;

		// Any value of 5 or more, and 0 or less, shows every hint button.
		case 5:
		default:
			buy1HintBtn.gameObject.SetActive(true);
			buy2HintBtn.gameObject.SetActive(true);
			buy3HintBtn.gameObject.SetActive(true);
			buy4HintBtn.gameObject.SetActive(true);
			buy5HintBtn.gameObject.SetActive(true);
			break;
		}

		if (panelManager1.CurrentPanel != hintPurchasePanel)
			hintPurchasePanel.transform.localPosition = new Vector3(0.0f, 1500.0f, 0.0f);

		panelManager1.BringIn( hintPurchasePanel );

		pauseMenuBG.gameObject.SetActive(true);
	}

	/// <summary>
	/// A hint priced at 0 plays straight away; otherwise the price is deducted when affordable,
	/// else the earn-coins panel opens with the can't-afford message.
	/// </summary>
	private void OnAttemptLoadHint(int extent)
	{
		if (thePuzzle.GetHintPrice(extent) == 0)
		{
			ShowHintPlaybackPanel(extent);
		}
		else if(GameOptions.instance.GetCoins() >= thePuzzle.GetHintPrice(extent))
		{
			GameOptions.instance.SubtractCoins(thePuzzle.GetHintPrice(extent));
			ShowHintPlaybackPanel(extent);
		}
		else
		{
			ShowEarnCoinsPanel(true, true);
		}
	}
	
	/// <summary>
	/// Logs the hint, switches to the playback panel without the pause background, then starts hint
	/// mode; OnHintPlaybackComplete or the exit button end it.
	/// </summary>
	private void ShowHintPlaybackPanel(int extent)
	{
		Advertise.HideTopOfScreenBanner();
		Flurry.OnViewHint(thePuzzle.id,extent);

		panelManager1.BringIn( hintPlaybackPanel );
		pauseMenuBG.gameObject.SetActive(false);
		
		LoadHint(extent);
	}

	// direct access to earn coins panel neutralises assertion that earn coins panel only ever shows over other panels in panel manager #1:
	
	private void UpdateFetchRewardVideoState(FetchRewardVideoState state)
	{
		// Exactly one of the load button, spinner and watch button is active after each call.
		switch (state)
		{
		case FetchRewardVideoState.CanLoad:
			loadVideoBtn.gameObject.SetActive(true);
			loadingVideoIcon.gameObject.SetActive(false);
			watchVideoBtn.gameObject.SetActive(false);
			break;
		case FetchRewardVideoState.Loading:
			loadVideoBtn.gameObject.SetActive(false);
			loadingVideoIcon.gameObject.SetActive(true);
			watchVideoBtn.gameObject.SetActive(false);
			break;
		case FetchRewardVideoState.Loaded:
			loadVideoBtn.gameObject.SetActive(false);
			loadingVideoIcon.gameObject.SetActive(false);
			watchVideoBtn.gameObject.SetActive(true);
			break;
		case FetchRewardVideoState.Watching:
			loadVideoBtn.gameObject.SetActive(false);
			loadingVideoIcon.gameObject.SetActive(true);
			watchVideoBtn.gameObject.SetActive(false);
			break;
		}
	}
	
	/// <summary>
	/// Counts manual load requests, one of the two conditions for the no-fill coin grant.
	/// </summary>
	private void LoadVideoButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			Advertise.RequestRewardedVideo();
			UpdateFetchRewardVideoState(FetchRewardVideoState.Loading);
			
			numRewardedVideoManualRequested++;
		}
	}
	
	/// <summary>
	/// Switches to the spinner at once and opens the video half a second later; the Invoke names
	/// the method by string, so renaming it breaks the call.
	/// </summary>
	private void WatchVideoButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			UpdateFetchRewardVideoState(FetchRewardVideoState.Watching);
			// delay allows animation to play out
			Invoke("InvokableShowRewardedVideo", 0.5f);
		}
	}
	
	// for invoke

	private void InvokableShowRewardedVideo()
	{
		Advertise.ShowRewardedVideo();
	}
	
	// when user gets or spends money

	public void OnVirtualCurrencyUpdate()
	{
		// Public hook so code that adds or spends coins can refresh both balance texts.
		UpdateCurrencyText();
	}
	
	// update earn coins panel so user knows what's going on and is in control
	
	public void ShowEarnCoinsPanel(bool autoRequest, bool showCantAfford)
	{
		// The panel is brought in before it is filled, so it always opens with a current balance
		// and video state.
		panelManager5.BringIn (earnCoinsPanel);

		UpdateEarnCoinsPanel (autoRequest, showCantAfford);
	}

	/// <summary>
	/// Sets the balance and message, optionally requests a rewarded video, then shows the watch
	/// button only if a video is already available.
	/// </summary>
	private void UpdateEarnCoinsPanel (bool autoRequest, bool showCantAfford)
	{
		UpdateCurrencyText ();

		if (showCantAfford)
			earnCoinsMessageTxt.Text = cantAffordThisEarnCoinsFormat;
		else
			earnCoinsMessageTxt.Text = earnCoinsFormat;
		
		if (autoRequest)
			Advertise.RequestRewardedVideo ();
		
		if (Advertise.HasRewardedVideo ())
			UpdateFetchRewardVideoState (FetchRewardVideoState.Loaded);
		else
			UpdateFetchRewardVideoState (FetchRewardVideoState.CanLoad);
	}

	public void HideEarnCoinsPanel()
	{
		panelManager5.Dismiss();
	}
	
	/// <summary>
	/// Returns to the load button and shows the ad system's description in upper case.
	/// </summary>
	public void OnAdRequestFailed(string description)
	{
		UpdateFetchRewardVideoState(FetchRewardVideoState.CanLoad);
		earnCoinsMessageTxt.Text = string.Format(adRequestErrorFormat, description.ToUpper());
	}
	
	/// <summary>
	/// A successful fill resets both no-fill counters.
	/// </summary>
	public void OnRewardedAdAvailable()
	{
		earnCoinsMessageTxt.Text = adAvailableFormat;
		UpdateFetchRewardVideoState(FetchRewardVideoState.Loaded);
		
		numRewardedVideoNotAvailable = 0;
		numRewardedVideoManualRequested = 0;
	}
	
	/// <summary>
	/// Each no-fill bumps the counter; once both counters reach
	/// NUM_NOFILL_AD_REQUESTS_FOR_FREE_COINS and the balance is below REWARD_PER_AD, that reward is
	/// granted and the counters reset.
	/// </summary>
	public void OnRewardedAdNotAvailable()
	{
		earnCoinsMessageTxt.Text = adNotAvailableFormat;
		UpdateFetchRewardVideoState(FetchRewardVideoState.CanLoad);
		numRewardedVideoNotAvailable++;
		
		// With a threshold of 3 and a reward of 10, a player on 4 coins who pressed load three
		// times and got three no-fills receives 10 coins; with 12 coins nothing is granted.
		if (numRewardedVideoNotAvailable >= Constants.NUM_NOFILL_AD_REQUESTS_FOR_FREE_COINS &&
		    numRewardedVideoManualRequested >= Constants.NUM_NOFILL_AD_REQUESTS_FOR_FREE_COINS &&
		    GameOptions.instance.GetCoins() < Constants.REWARD_PER_AD)
		{
			numRewardedVideoNotAvailable = 0;
			numRewardedVideoManualRequested = 0;
			
			GameOptions.instance.AddCoins(Constants.REWARD_PER_AD);        
			OnVirtualCurrencyUpdate();
		}
	}
	
	public void OnRewardedAdStarted()
	{
		UpdateFetchRewardVideoState(FetchRewardVideoState.Watching);
	}
	
	/// <summary>
	/// Refreshes the balance and video state after playback without requesting another video.
	/// </summary>
	public void OnRewardedAdFinished()
	{
		UpdateEarnCoinsPanel (false, false);
	}
	
	// dunno what to do with these
	
	public void OnInterstitialAdAvailable() { }
	/// <summary>
	/// These interstitial callbacks are accepted but do nothing.
	/// </summary>
	public void OnInterstitialAdNotAvailable() { }
	public void OnInterstitialAdStarted() { }
	public void OnInterstitialAdFinished() { }
}
