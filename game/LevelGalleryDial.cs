/*
 * Drives a horizontal level carousel. Delegates on the level, lock, background and prev/next
 * buttons change selectedLevelIndice and the drag fields, and DrawButtons, run from Update each
 * frame, lays the buttons out from that state. Buttons sit side by side in levelBtns order, with
 * the selected one at full scale and the rest at half. The container is eased so the selected
 * button's center lands at x 0, but while dragging it follows the finger instead. Lock overlays,
 * the title and the stars come from GameOptions for the selected index, and Start must run before
 * any drag because it computes the pixel thresholds.
 */
using UnityEngine;

public class LevelGalleryDial : MonoBehaviour
{
	public UIPanel levelSelectPanel;
	public GUIManager guiManager;
	public GameObject containerGO;
	public SpriteText levelTitleText;
	public UIButton prevBtn;
	public UIButton nextBtn;
	public UIButton bgBtn;

	public UIButton[] levelBtns;
	public UIButton[] levelLockBtns;
	
	public SpriteBase star1Full;
	public SpriteBase star1Empty;
	public SpriteBase star2Full;
	public SpriteBase star2Empty;
	public SpriteBase star3Full;
	public SpriteBase star3Empty;
	
	/// <summary>
	/// Indexes both levelBtns and levelLockBtns, so levelLockBtns needs at least as many entries as
	/// levelBtns.
	/// </summary>
	private int selectedLevelIndice;
	
	/// <summary>
	/// Keeps y and z from the container's start; x is rewritten each frame to minus the selected
	/// button's center.
	/// </summary>
	private Vector3 containerOrigin;
	private bool isDragging;
	private float dragTotalOriginX;
	/// <summary>
	/// The section origin resets whenever a drag steps the selection, so one long drag can advance
	/// several levels, while the total origin keeps moving the container.
	/// </summary>
	private float dragSectionOriginX;
	private float dragTotalDelta;
	private float dragSectionDelta;
	
	private Color faded = new Color(1,1,1,0.25f);
	
	private float distBetweenButtons;
	private float worldToScreenRatio;
	private float distToSlideToAdvanceButtons; // we only slide buttons when the center button is 66% off screen
	
	// Scaling fudge factor, to compensate for UI inputs being in pixels, but this is in World coords
	private float scalingFudgeFactor = 0.75f;// I just determined this value on my iPad Mini
	
	/// <summary>
	/// Gap on each side of a button, as a fraction of its width: at width 300 and scale 1, a button
	/// occupies 50+300+50 = 400 units.
	/// </summary>
	private float paddingFraction = 1.0f/6.0f;
	
	private void Awake()
	{
		containerOrigin = new Vector3( 0, containerGO.transform.localPosition.y,  containerGO.transform.localPosition.z);
	}
	
	private void Start()
	{
		// Set input delegates
		foreach( UIButton btn in levelBtns )
			btn.SetInputDelegate( LevelButtonDelegate );
		// Lock buttons share the delegate, so tapping a locked level still selects it or tries to
		// load it.
		foreach( UIButton btn in levelLockBtns )
			btn.SetInputDelegate( LevelButtonDelegate );
		
		// Presses on the background between buttons also start drags.
		bgBtn.SetInputDelegate( LevelButtonDelegate );
		
		// Hook up prev & next
		prevBtn.SetInputDelegate( PrevLevelButtonDelegate );
		nextBtn.SetInputDelegate( NextLevelButtonDelegate );
		
		// Calculate the distToSlideToAdvanceButtons
		float waveDistanceFromCenter = (levelBtns[0].width / 2.0f) + (levelBtns[0].width * paddingFraction);
		waveDistanceFromCenter += (waveDistanceFromCenter/2.0f);// How do we know it's not off screen
		
		// Projects two points that differ only by that offset on x and keeps the screen-x
		// difference, giving a distance in pixels.
		Vector2 screenSpaceSpan = guiManager.guiCamera.WorldToScreenPoint(guiManager.guiCamera.transform.position + new Vector3(waveDistanceFromCenter,0,1))
						- guiManager.guiCamera.WorldToScreenPoint(guiManager.guiCamera.transform.position + Vector3.forward);
		distBetweenButtons = screenSpaceSpan.x;
		
		distToSlideToAdvanceButtons = distBetweenButtons * 0.66f; // we only slide buttons when the center button is 66% off screen
		
		// Same projection with a 100-unit offset, divided by 100, gives screen pixels per world
		// unit.
		worldToScreenRatio = (guiManager.guiCamera.WorldToScreenPoint(guiManager.guiCamera.transform.position + new Vector3(100,0,1))
						- guiManager.guiCamera.WorldToScreenPoint(guiManager.guiCamera.transform.position + Vector3.forward)).x / 100.0f;
	}

	public void SetSelectedLevel( int sl )
	{
		// Stored as is; DrawButtons draws nothing unless the value lies from 0 to levelBtns.Length
		// - 1.
		selectedLevelIndice = sl;
	}
	
	private void PrevLevelButtonDelegate(ref POINTER_INFO ptr)
	{
		// Steps on PRESS, not on TAP, and stops at the first level.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
			if (selectedLevelIndice > 0) {
				selectedLevelIndice -= 1;
			}
		}
	}
	
	private void NextLevelButtonDelegate(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
			if (selectedLevelIndice < levelBtns.Length - 1) {
				selectedLevelIndice += 1;
			}
		}
	}
	
	private void LevelButtonDelegate(ref POINTER_INFO ptr)
	{
		// TAP
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			
			// Tapping the selected level loads it, tapping another level selects it
			if (ReferenceEquals(ptr.targetObj, levelBtns[selectedLevelIndice]) || ReferenceEquals(ptr.targetObj, levelLockBtns[selectedLevelIndice])) {
				// Only a tap on the already selected level, or its lock overlay, is passed on to
				// load.
				guiManager.AttemptLoadPuzzle( selectedLevelIndice);
			} else {
				// A tap on bgBtn matches no entry and leaves the selection unchanged.
				for (int i=0; i<levelBtns.Length; i++) {
					if (ReferenceEquals(ptr.targetObj, levelBtns[i]) || ReferenceEquals(ptr.targetObj, levelLockBtns[i])) {
						selectedLevelIndice = i;
					}
				}
			}
			
			// Ending the drag lets DrawButtons ease the container back to the selected button.
			isDragging = false;
			dragTotalDelta = 0;
			
		} 
		else if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS || ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
		{
			if (!isDragging) {
				isDragging = true;
				// The first PRESS or DRAG event takes both origins from where the pointer first
				// went down.
				dragTotalOriginX = ptr.origPos.x;
				dragSectionOriginX = ptr.origPos.x;
			}
			dragSectionDelta = ptr.devicePos.x - dragSectionOriginX;
			dragTotalDelta = ptr.devicePos.x - dragTotalOriginX;
			
			// Dragging left past the threshold selects the next level, and dragging right selects
			// the previous one: with threshold 120, origin 500 and pointer 370, the delta is -130,
			// so the selection advances and the section origin becomes 370.
			if (dragSectionDelta < -distToSlideToAdvanceButtons) {
				if (selectedLevelIndice < levelBtns.Length - 1) {
					selectedLevelIndice += 1;
					dragSectionOriginX = ptr.devicePos.x;// because we are going crazy fast for some reason
					dragSectionDelta = 0;
				}
			} else if (dragSectionDelta > distToSlideToAdvanceButtons) {
				if (selectedLevelIndice > 0) {
					selectedLevelIndice -= 1;
					dragSectionOriginX = ptr.devicePos.x;// because we are going crazy fast for some reason
					dragSectionDelta = 0;
				}
			}
		}
		else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || 
			ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
				ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {
			isDragging = false;
			dragTotalDelta = 0;
		}
	}
	
	
	void Update()
	{
		DrawButtons();
	}
	
	public void DrawButtons(bool instantScroll = false)
	{
		if (!levelSelectPanel.gameObject.activeSelf) {
			return;
		}
		
		
		if (selectedLevelIndice >= 0 && selectedLevelIndice < levelBtns.Length) {
			
			Vector3 buttonPos = new Vector3(0 , 0 ,0);
			Vector3 scale = new Vector3(0.5f , 0.5f, 1);
			
			// Button [0] is default pos
			int j=0;
			foreach (UIButton btn in levelBtns) {
				if (isDragging)
				{
					// Mathf.Lerp clamps t to 0..1: with section delta -100 and distBetweenButtons
					// 180, t ≈ 0.56, so this button shrinks to about 0.72 and the next grows to
					// about 0.78.
					if (j == selectedLevelIndice) {
						scale.x = Mathf.Lerp( 1.0f, 0.5f, Mathf.Abs(this.dragSectionDelta / this.distBetweenButtons) );
					}
					else if (j == (selectedLevelIndice - 1)) {
						// The previous button grows only while dragging right, and the next one
						// only while dragging left.
						if (this.dragSectionDelta > 0) {
							scale.x = Mathf.Lerp( 0.5f, 1.0f, Mathf.Abs(this.dragSectionDelta / this.distBetweenButtons) );
						} else {
							scale.x = 0.5f;
						}
					}
					else if (j == (selectedLevelIndice + 1)) {
						if (this.dragSectionDelta < 0) {
							scale.x = Mathf.Lerp( 0.5f, 1.0f, Mathf.Abs(this.dragSectionDelta / this.distBetweenButtons) );
						} else {
							scale.x = 0.5f;
						}
					}
					else {
						scale.x = 0.5f;
					}
				}
				else
				{
					scale.x = ((j==selectedLevelIndice) ? 1 : 0.5f);
				}
				if (!instantScroll)
					scale.x = Mathf.Lerp(btn.transform.localScale.x, scale.x, 2.0f * Time.deltaTime);
				
				scale.y = scale.x;
				btn.transform.localScale = scale;
				
				// Advances to this button's center using the scale just set, so spacing shrinks
				// with the scale.
				buttonPos.x += ((btn.width/2.0f) * btn.transform.localScale.x); 
				buttonPos.x += ((btn.width * paddingFraction) * btn.transform.localScale.x); 
				
				btn.transform.localPosition = buttonPos;
				
				// container to pos
				if (j==selectedLevelIndice) {
					if (!isDragging) {
						containerOrigin.x = -buttonPos.x;
						if (instantScroll)
							containerGO.transform.localPosition = containerOrigin;
						else
							containerGO.transform.localPosition = Vector3.Lerp( containerGO.transform.localPosition, containerOrigin, 2.0f * Time.deltaTime );
					} else {
						// Converts the total drag from pixels to world units, then scales it: 200
						// px at ratio 0.5 gives 400, times 0.75 is 300.
						containerGO.transform.localPosition = containerOrigin + new Vector3(this.dragTotalDelta*(1/worldToScreenRatio)*scalingFudgeFactor,0,0);
					}
				}
				
				// The second half moves buttonPos to this button's far edge, where the next one
				// starts.
				buttonPos.x += ((btn.width/2.0f) * btn.transform.localScale.x); 
				buttonPos.x += ((btn.width * paddingFraction) * btn.transform.localScale.x); 
				
				// The loop index doubles as the puzzle id for the unlock check.
				levelLockBtns[j].gameObject.SetActive(!GameOptions.instance.IsPuzzleUnlocked(j));
				
				j++;
			}
			
			// bgBtn resize
			bgBtn.SetSize( buttonPos.x, bgBtn.height );
			
			// Next/Prev image alpha adjust
			if (selectedLevelIndice == 0) {
				// The prev and next arrows are faded at the first and last level.
				prevBtn.SetColor(faded);
			} else {
				prevBtn.SetColor(Color.white);
			}
			if (selectedLevelIndice == (levelBtns.Length - 1)) {
				nextBtn.SetColor(faded);
			} else {
				nextBtn.SetColor(Color.white);
			}
			
			// Show title
			levelTitleText.Text = Constants.GetLevelTitle(selectedLevelIndice);
			
			// Show stars they earned
			if (GameOptions.instance.IsPuzzleUnlocked(selectedLevelIndice))
			{
				int puzzleStars = GameOptions.instance.GetPuzzleCompletedStars(selectedLevelIndice);
				// Counts 1 to 3 fill that many stars; any other count, including 0, shows three
				// empty stars.
				switch (puzzleStars)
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
			else
			{
				// Levels that are not unlocked show no stars at all.
				star1Full.gameObject.SetActive(false);
				star2Full.gameObject.SetActive(false);
				star3Full.gameObject.SetActive(false);
				star1Empty.gameObject.SetActive(false);
				star2Empty.gameObject.SetActive(false);
				star3Empty.gameObject.SetActive(false);
			}
		}
	}
}
