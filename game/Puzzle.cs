/*
 * Runs one river-crossing puzzle. Load or Retry calls Reset, which gathers the child entities,
 * restores their positions, sorts them left to right by x and selects the first. Player input goes
 * through the selection methods into BoardVehicle, LeaveVehicle and ShipIt; each checks a rule
 * hook, moves entities via the vehicle or its shore, then tests for a win. Update either advances
 * the rule-violation blink in play mode or replays a hint solution, driving the same board, ship
 * and leave calls on timers. Subclasses supply hint steps and extra crossing rules by overriding
 * GetHintSolution and CanShipIt.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

// Puzzle template

public class Puzzle : MonoBehaviour 
{
    // IMPORTANT: must set this in the inspector per-scene
    public int id;

    // Puzzle-specific info ("inventory")
    // 1. specify the rules you want this puzzle to use and we can write more around this
    public PuzzleRule[] mainRules; // special rules can have special scripts

    /// <summary>
    /// The operator rule is announced when a ship attempt has occupants but none can operate the
    /// vehicle. The capacity rule is announced when an entity tries to board a full vehicle. The
    /// empty rule is announced when shipping with no occupants.
    /// </summary>
    public PuzzleRule ruleVehicleOperator;
    public PuzzleRule ruleVehicleCapacity;
    public PuzzleRule ruleVehicleEmpty;

    // 2. drop in the game objects you want to use
    public Vehicle vehicle;
    /// <summary>
    /// The win needs every entity in farshore; subclasses compare the vehicle's shore with these
    /// two zones to find the trip destination.
    /// </summary>
    public Zone foreshore;
    public Zone farshore;

    public enum ChallengeType
    {
        NumMoves = 0,
        TimeTaken = 1
    }

    public ChallengeType Challenge;

    /// <summary>
    /// AnnounceWin uses par as the move target: finishing in par moves or fewer earns three stars.
    /// Here totalTimePar is only reported through GetTimeTakenPar.
    /// </summary>
    public int par;
    public int totalTimePar;

    // Gameplay
    public virtual PuzzleRule[] GetRules()
    {
        return mainRules;
    }

    /// <summary>
    /// numMoves counts completed crossings. totalTime adds the slowest occupant's time for each
    /// crossing (see TransferVehicle).
    /// </summary>
    protected int numMoves;
    protected int totalTime;

    /// <summary>
    /// Child entities, kept sorted left to right by x so that selection order follows screen order.
    /// selectedEntityIndice indexes into this array and is remapped whenever the array is
    /// re-sorted.
    /// </summary>
    private Entity[] entities;
    private Blinkable[] blinkingObjects;
    /// <summary>
    /// Blink timing is in seconds: the set toggles every 0.1 s and stops after 1 s, which gives
    /// about ten on/off phases.
    /// </summary>
    private float blinkInterval = .1f;
    private float blinkTotalDuration = 1.0f;
    private bool isBlinking;
    private float blinkTimer;

    // track how the player completes the puzzle
    private bool didUseButtonControls;
    private bool didUseDragControls;
    private bool didUseTapControls;

    // manage various statuses
    private int numAttempts;
    private int numStars;
    private int numHintsUnlocked;

    /// <summary>
    /// Holds the steps being replayed in hint mode. Each step lists the entities that ride the
    /// vehicle for one crossing.
    /// </summary>
    private HintSolution hintSolution;

    public enum PlayMode
    {
        Play = 0,
        Hint = 1
    }

    public PlayMode Mode { get; protected set; }

    public enum HintPhase
    {
        Preparing = 0,
        Boarding = 1,
        Shipping = 2,
        Unloading = 3
    }
    
    /// <summary>
    /// Hint playback state: the current phase, the index of the step being played, and a countdown
    /// that delays the next phase.
    /// </summary>
    private HintPhase hintPhase;
    private int hintMoveIndex;
    private float hintTimer;

    protected GUIManager guiManager;
    protected int selectedEntityIndice;

    public virtual void Awake()
    {
        // Looked up once here. Every selection, move-counter, move and announcement update goes
        // through this manager.
        guiManager = FindObjectOfType(typeof(GUIManager)) as GUIManager;
        numHintsUnlocked = 0;
    }


    // Station events

    public void Load() // use this when entering the puzzle
    {
        // Entering the puzzle restarts the attempt count, so it reads 1 after Load; Retry keeps
        // counting from there.
        ResetNumAttempts();
        Reset();
        ++numAttempts;
    }

    public void Retry() // use this when retrying the puzzle
    {
        Reset();
        ++numAttempts;
    }

    /// <summary>
    /// Shared by Load, Retry and BeginHintMode. It returns every entity and the vehicle to their
    /// starting state and clears counters, usage flags and stars.
    /// </summary>
    private void Reset()
    {
        // get objects and restart
        entities = GetComponentsInChildren<Entity>();
        foreach (Entity entity in entities)
        {
            entity.Restart();
            PositionEntity(entity);
        }

        // Orders the entities left to right, so index 0, which is selected next, is the leftmost
        // entity.
        SortEntities();

        vehicle.Restart();

        // select first entity
        selectedEntityIndice = 0;
        guiManager.OnEntitySelected(entities[0]);

        // reset usage flags
        didUseButtonControls = false;
        didUseDragControls = false;
        didUseTapControls = false;

        // reset figures
        numStars = 0;
        numMoves = 0;
        totalTime = 0;
        guiManager.UpdateMoveCounter();

        // ensure the play mode is back on
        Mode = PlayMode.Play;
    }

    public virtual HintSolution GetHintSolution() // overridden by children to supply a solution
    {
        return null;
    }

    /// <summary>
    /// A hint costs only the steps not yet unlocked. Example: extent 5 with 2 unlocked costs 3;
    /// with 7 unlocked, 5 − 7 = −2 clamps to 0.
    /// </summary>
    public int GetHintPrice(int extent)
    {
        return Mathf.Clamp(extent - numHintsUnlocked, 0, extent);
    }

    /// <summary>
    /// Restarts the puzzle and replays the first extent steps of the subclass solution. Example: a
    /// 13-step solution with extent 4 drops the last 9 steps, unless the debug full-hints option
    /// keeps them all.
    /// </summary>
    public virtual void BeginHintMode(int extent)
    {
        Reset();

        hintSolution = GetHintSolution();

        if (hintSolution != null && GameOptions.instance.dbgFullHints == false)
            hintSolution.HintSteps.RemoveRange(extent, hintSolution.HintSteps.Count - extent);

        // Without a solution the puzzle stays in play mode and nothing is recorded as unlocked.
        if (hintSolution == null)
            return;

        // Records the largest extent bought so far; GetHintPrice subtracts this value.
        if (numHintsUnlocked < extent)
            numHintsUnlocked = extent;

        Mode = PlayMode.Hint;
        hintPhase = HintPhase.Preparing;
        hintMoveIndex = 0;
        hintTimer = 0.0f;
    }

    public virtual void EndHintMode()
    {
        Mode = PlayMode.Play;
    }

    // Player events

    public bool GetDidUseButtonControls() { return didUseButtonControls; }
    public bool GetDidUseDragControls() { return didUseDragControls; }
    public bool GetDidUseTapControls() { return didUseTapControls; }

    public void SetDidUseButtonControls(bool b) { didUseButtonControls = b; }

    public void SetDidUseDragControls(bool b) { didUseDragControls = b; }
    
    public void SetDidUseTapControls(bool b) { didUseTapControls = b; }

    public int GetNumAttempts() { return numAttempts; }
    public void ResetNumAttempts() { numAttempts = 0; }

    public int GetNumMovesUsed() { return numMoves; }
    public int GetNumMovesPar() { return par; }
    public int GetTimeTaken() { return totalTime; }
    public int GetTimeTakenPar() { return totalTimePar; }
    
    public int GetNumStarsWon() { return numStars; }

    // Engine events
    void OnDestroy()
    {
        StopBlink();
    }

    /// <summary>
    /// In play mode only the blink animation runs per frame; moves happen through the input calls.
    /// </summary>
    void UpdatePlayMode()
    {
        // Flashing
        if (isBlinking)
        {
            blinkTimer += Time.deltaTime;
            // Once the full duration has passed, StopBlink calls BlinkOff on every object and
            // clears the set.
            if (blinkTimer >= blinkTotalDuration)
            {
                StopBlink();
            }
            else
            {
                // Counts whole intervals elapsed to alternate the phases. Example: at 0.05 s,
                // floor(0.5) = 0 gives BlinkOn; at 0.15 s, floor(1.5) = 1 gives BlinkOff.
                int mod = Mathf.FloorToInt(blinkTimer / blinkInterval) % 2;
                if (mod != 0)
                {
                    foreach (Blinkable blinkingObject in blinkingObjects)
                    {
                        blinkingObject.BlinkOff();
                    }
                }
                else
                {
                    foreach (Blinkable blinkingObject in blinkingObjects)
                    {
                        blinkingObject.BlinkOn();
                    }
                }
            }
        }

    }

    /// <summary>
    /// Advances hint playback one phase at a time. After a 1.5 s pause, each step boards the listed
    /// entities, ships, then unloads those not riding the next step. The countdown is paused while
    /// the vehicle is mid-transfer.
    /// </summary>
    void UpdateHintMode()
    {
        // This branch is also reached on every frame after the last step, so the GUI is notified
        // repeatedly until hint mode ends.
        if (hintSolution == null || hintMoveIndex == hintSolution.HintSteps.Count)
        {
            guiManager.OnHintPlaybackComplete();
            return;
        }

        if (vehicle.isTransferring)
            return;

        hintTimer -= Time.deltaTime;

        if (hintTimer > 0.0f)
            return;

        if (hintPhase == HintPhase.Preparing)
        {
            hintPhase = HintPhase.Boarding;
            hintTimer = 1.5f;
        }
        else if (hintPhase == HintPhase.Boarding)
        {
            Entity[] hintStep = hintSolution.HintSteps[hintMoveIndex];

            bool boarded = false;
            for (int i = 0; i < hintStep.Length; ++i)
            {
                // Entities already on board from the previous step stay put. BoardVehicle still
                // applies the boarding checks to each entity it is given.
                if (hintStep[i].GetZone() != vehicle)
                {
                    BoardVehicle(hintStep[i]);
                    boarded = true;
                }
            }
            hintPhase = HintPhase.Shipping;
            // If nothing new boarded, shipping happens on the next frame without a pause.
            hintTimer = (boarded ? 0.5f : 0.0f);
        }
        else if (hintPhase == HintPhase.Shipping)
        {
            ShipIt();
            hintPhase = HintPhase.Unloading;
            hintTimer = 0.5f;
        }
        else if (hintPhase == HintPhase.Unloading)
        {
            bool unloaded = false;
            // For any step but the last, whoever also rides the next step stays on board. Example:
            // steps {bigdog, bigcat} then {bigcat} unload only bigdog.
            if (hintMoveIndex < hintSolution.HintSteps.Count - 1)
            {
                Entity[] hintStep = hintSolution.HintSteps[hintMoveIndex + 1];
                for (int j = vehicle.Occupants.Length - 1; j >= 0; --j)
                {
                    bool stayed = false;
                    for (int i = 0; i < hintStep.Length; ++i)
                    {
                        if (vehicle.Occupants[j] == hintStep[i])
                        {
                            stayed = true;
                            break;
                        }
                    }
                    if (!stayed)
                    {
                        LeaveVehicle(vehicle.Occupants[j]);
                        unloaded = true;
                    }
                }
            }
            else // last step: unload everyone
            {
                // The loop ends only when the vehicle reports no occupants, so each LeaveVehicle
                // call must shrink Occupants.
                while (vehicle.Occupants.Length > 0)
                {
                    LeaveVehicle(vehicle.Occupants[0]);
                }
                unloaded = true;
            }
            // The next step starts at boarding; the 1.5 s preparing pause happens only once per
            // playback.
            ++hintMoveIndex;
            hintPhase = HintPhase.Boarding;
            hintTimer = (unloaded ? 0.5f : 0.0f);
        }
    }

    /// <summary>
    /// Dispatches per frame by mode. The method is virtual, so subclasses can add per-frame work.
    /// </summary>
    public virtual void Update()
    {
        if (Mode == PlayMode.Play)
        {
            UpdatePlayMode();
        }
        else if (Mode == PlayMode.Hint)
        {
            UpdateHintMode();
        }
    }

    // Blink
    public void StartBlink(Blinkable[] objs)
    {
        // A new blink replaces any current one; passing a null array just stops blinking.
        StopBlink();
        if (objs != null)
        {
            isBlinking = true;
            blinkTimer = 0f;
            blinkingObjects = objs;
        }
    }

    public void StopBlink()
    {
        if (blinkingObjects != null) {
            foreach (Blinkable blinkingObject in blinkingObjects)
            {
                blinkingObject.BlinkOff();
            }
        }
        
        isBlinking = false;
        blinkTimer = 0f;
        blinkingObjects = null;
    }

    // Entities
    public void SelectEntity(Entity e)
    {
        selectedEntityIndice = 0;
        while (selectedEntityIndice < entities.Length)
        {
            if (entities[selectedEntityIndice] == e)
                break;
            ++selectedEntityIndice;
        }
        guiManager.OnEntitySelected(entities[selectedEntityIndice]);
    }

    /// <summary>
    /// Moves the selection to the next entity that can be acted on, meaning one in the vehicle or
    /// on the shore where the vehicle sits. It searches forward first. Then it re-sorts, in case
    /// positions changed, and searches forward again. Finally it wraps to the start. If no entity
    /// qualifies, the selection stays where it is.
    /// </summary>
    public void SelectNextEntity()
    {
        for (int i = selectedEntityIndice + 1; i < entities.Length; ++i)
        {
            if (entities[i].GetZone() == vehicle || entities[i].GetZone() == vehicle.shore)
            {
                selectedEntityIndice = i;
                guiManager.OnEntitySelected(entities[i]);
                return;
            }
        }

        SortEntities();

        for (int i = selectedEntityIndice + 1; i < entities.Length; ++i)
        {
            if (entities[i].GetZone() == vehicle || entities[i].GetZone() == vehicle.shore)
            {
                selectedEntityIndice = i;
                guiManager.OnEntitySelected(entities[i]);
                return;
            }
        }

        for (int i = 0; i < selectedEntityIndice; ++i)
        {
            if (entities[i].GetZone() == vehicle || entities[i].GetZone() == vehicle.shore)
            {
                selectedEntityIndice = i;
                guiManager.OnEntitySelected(entities[i]);
                return;
            }
        }
    }

    /// <summary>
    /// Focuses an entity that is in the vehicle, starting from the current one. If the selected
    /// entity is already on board, nothing changes and the GUI is not notified.
    /// </summary>
    public void SelectOnboardEntity()
    {
        for (int i = selectedEntityIndice; i < entities.Length; ++i)
        {
            if (entities[i].GetZone() == vehicle)
            {
                if (i != selectedEntityIndice)
                {
                    selectedEntityIndice = i;
                    guiManager.OnEntitySelected(entities[i]);
                }
                return;
            }
        }

        for (int i = 0; i < selectedEntityIndice; ++i)
        {
            if (entities[i].GetZone() == vehicle)
            {
                selectedEntityIndice = i;
                guiManager.OnEntitySelected(entities[i]);
                return;
            }
        }
    }

    /// <summary>
    /// Toggles the selected entity: if it is on board it leaves, otherwise it tries to board.
    /// </summary>
    public void MoveSelectedEntity()
    {
        if (entities[selectedEntityIndice].GetZone() == vehicle)
        {
            LeaveVehicle(entities[selectedEntityIndice]);
        }
        else
        {
            BoardVehicle(entities[selectedEntityIndice]);
        }
    }

    /// <summary>
    /// Boards only if CanBoardVehicle allows it; every successful move is followed by a win check.
    /// </summary>
    public void BoardVehicle(Entity entity)
    {
        if (CanBoardVehicle(entity))
        {
            SFX.instance.PlayBoardVehicle();

            vehicle.AddOccupant(entity);

            // The GUI is told about the selected entity, which can differ from the entity moved
            // here during hint playback.
            guiManager.OnEntityMoved(entities[selectedEntityIndice]);

            CheckWinCondition();
        }
    }

    /// <summary>
    /// Unloads to the shore where the vehicle currently sits; an entity that is not in the vehicle
    /// is ignored.
    /// </summary>
    public void LeaveVehicle(Entity entity)
    {
        if (entity.GetZone() == vehicle)
        {
			SFX.instance.PlayLeaveVehicle();

            vehicle.shore.AddOccupant(entity);

            guiManager.OnEntityMoved(entities[selectedEntityIndice]);

            CheckWinCondition();
        }
    }

    /// <summary>
    /// Subclass hook for boarding rules. The entity must stand on the vehicle's current shore. If
    /// the vehicle is full, its occupants, the entity and the vehicle blink, and the capacity rule
    /// is announced.
    /// </summary>
    protected virtual bool CanBoardVehicle(Entity entity)
    {
        if (entity.GetZone() != vehicle.shore)
            return false;

        if (!WillBoardVehicleObeyCapacityRule(entity))
        {
            // The two extra slots hold the rejected entity and the vehicle itself. Example: 2
            // occupants give length 4.
            Blinkable[] blinkingObjs = new Blinkable[vehicle.Occupants.Length + 2];
            int indice = 0;
            for (indice = 0; indice < vehicle.Occupants.Length; indice++)
            {
                blinkingObjs[indice] = vehicle.Occupants[indice];
            }
            blinkingObjs[indice++] = entity;
            blinkingObjs[indice++] = vehicle;

            StartBlink(blinkingObjs);
            // No objects are passed here, so the blink started just above keeps running.
            AnnounceRuleViolation(ruleVehicleCapacity);
            return false;
        }

        return true;
    }

    /// <summary>
    /// By default the vehicle holds one occupant per seat position; subclasses can override this.
    /// </summary>
    protected virtual bool WillBoardVehicleObeyCapacityRule (Entity entity)
    {
        return vehicle.Occupants.Length < vehicle.seatPositions.Length;
    }

    public virtual void ShipIt()
    {
        if (CanShipIt())
        {
            TransferVehicle();
            CheckWinCondition();
        }
    }

    /// <summary>
    /// Base rule for every crossing: at least one occupant must be able to operate the vehicle. On
    /// failure the vehicle blinks, and the message depends on whether the vehicle was empty.
    /// </summary>
    protected virtual bool CanShipIt() // true if vehicle can be shipped
    {
        // check for operator
        bool foundOperator = false;
        foreach (Entity entity in vehicle.Occupants)
        {
            if (entity.canOperateVehicle)
            {
                foundOperator = true;
                break;
            }
        }

        if (!foundOperator)
        {
            Blinkable[] param = new Blinkable[1];
            param[0] = vehicle;
            StartBlink(param);

            if (vehicle.Occupants.Length > 0)
                AnnounceRuleViolation(ruleVehicleOperator);
            else
                AnnounceRuleViolation(ruleVehicleEmpty);
            return false;
        }

        return true;
    }

    protected virtual void CheckWinCondition()
    {
        if (IsWinConditionMet())
        {
            AnnounceWin();
        }
    }

    /// <summary>
    /// A debug option wins at once. Otherwise every entity must be in farshore, and an entity still
    /// in the vehicle does not count as there.
    /// </summary>
    protected virtual bool IsWinConditionMet() // returns true if the player has won
    {
        if (GameOptions.instance.dbgInstantWin)
            return true;
        
        foreach (Entity entity in entities)
        {
            if (entity.GetZone() != farshore)
                return false;
        }

        return true;
    }

    protected virtual void AnnounceRuleViolation(PuzzleRule violation, params Blinkable[] objs) // show global error message
    {
        SFX.instance.PlayRuleViolation();

        if (objs != null && objs.Length > 0)
        {
            StartBlink(objs);
        }
        guiManager.AnnounceRuleViolation(violation);
    }

    protected virtual void AnnounceWin() // let player know he's won
    {
        // Stars depend only on moves, not on time. Example: with par 11, 11 moves give 3 stars and
        // 12 give 2.
        numStars = (numMoves <= par) ? 3 : 2;

        // Stored under the puzzle id, which is why id must be set per scene.
        GameOptions.instance.SetPuzzleCompletedStars(id, numStars);
        
        SFX.instance.PlayWin();
        guiManager.AnnounceWin();
    }

    // private
    void TransferVehicle()
    {
        // Counts one move per crossing and adds the slowest occupant's time to the total.
        ++numMoves;

        totalTime += vehicle.GetSlowestOccupantTime();

        SFX.instance.PlayShipVehicle();

        vehicle.Transfer();
        // The transfer moves entities on screen, so the order is rebuilt before choosing the
        // on-board entity to focus.
        SortEntities();

        // get focus on the onboard entity
        SelectOnboardEntity();

        guiManager.UpdateMoveCounter();

        guiManager.OnVehicleTransfer();
    }

    /// <summary>
    /// Snaps an entity into its zone's layout; an entity in any other zone is left as it is.
    /// </summary>
    void PositionEntity(Entity entity)
    {
        if (entity.GetZone() == vehicle)
        {
            vehicle.CheckOccupantPosition(entity);
        }
        else if (entity.GetZone() == foreshore)
        {
            foreshore.CheckOccupantPosition(entity);
        }
        else if (entity.GetZone() == farshore)
        {
            farshore.CheckOccupantPosition(entity);
        }
    }

    /// <summary>
    /// Selection sort by x, ascending. Afterwards selectedEntityIndice is remapped to wherever the
    /// previously selected entity landed. Example: a selected entity at index 0 that sorts to index
    /// 3 gives index 3.
    /// </summary>
    void SortEntities()
    {
        if (entities.Length > 0)
        {
            // keep track of whom used to be selected
            Entity c = entities[selectedEntityIndice];

            // sort left-right

            // selection sort

            int min;
            for (int i = 0; i < entities.Length - 1; i++)
            {
                min = i;
                for (int j = i + 1; j < entities.Length; j++)
                {
                    if (entities[j].transform.position.x < entities[min].transform.position.x)
                    {
                        min = j;
                    }
                }
                if (min != i)
                {
                    Entity tempEnt = entities[i];
                    entities[i] = entities[min];
                    entities[min] = tempEnt;
                }
             }

             // set selectedEntityIndice
             selectedEntityIndice = 0;

             for (int i = 0; i < entities.Length; ++i)
             {
                 if (c == entities[i])
                 {
                     selectedEntityIndice = i;
                     break;
                 }
             }
        }
    }
}
