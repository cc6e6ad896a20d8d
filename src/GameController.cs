/*
 * Runs one tile-grid level as a state machine, from a wait for the camera through play, death and
 * continue, to completion and saving of records. Idle waits until the camera targets the player.
 * Initialize resets the run. Each Playing frame then advances the clock and resolves input,
 * movement, delayed kills, animation and any board refinement requested during that frame. The
 * board is a 2D array of TileSet cells, each with one static tile and a list of dynamic tiles, and
 * a flat registry of dynamic tiles sits beside it. Most members read _level and _gridTiles, so
 * InitLevel must run before play and before SetHUD. Control settings load lazily from PlayerPrefs
 * on first access.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GameController : FiniteStateMachine<GameController.State>
{
    public UILabel DebugMessage;
    public enum ControlsConfiguration { DPAD, SLIDE };
    /// <summary>
    /// Replaced by the stored value the first time any of the three control properties is read or
    /// written.
    /// </summary>
    ControlsConfiguration _controls = ControlsConfiguration.SLIDE;    // slide by default

    /// <summary>
    /// Lazy-load flag for the three control settings. Both LoadControlsConfiguration and
    /// SaveControlsConfiguration set it, so the stored keys are read at most once per controller.
    /// </summary>
    private bool _mConfigLoaded = false;
    private bool _bVirtualControlVisible;
    private bool _dpadOnLeft = false;    // d-pad on right by default


    public GameObject DoorBurst;
    public CameraController mainCamera;

    /// <summary>
    /// Resource paths handed to SoundManager.PlaySfx: the exit opening, time running out, level
    /// completion and the exit cheer.
    /// </summary>
    private string DoorOpen = "DE_Default/SFX/BDAud_Exit_Open"; //sound
    private string TimeUpSFX = "DE_Default/SFX/BDAud_TimeUpBell";
    private string LevelComleteSFX = "DE_Default/SFX/BDAud_LevelComplete01";
    private string WootSFX = "DE_Default/SFX/BDAud_ExitWoot01";


    /// <summary>
    /// Each accessor loads the stored settings first, so callers never see the field defaults once
    /// a value has been saved.
    /// </summary>
    public ControlsConfiguration Controls {
        get {
            if (_mConfigLoaded == false) {
                LoadControlsConfiguration();
            }
            return _controls; } 
        set {
            // The stored settings are read first, so saving keeps the other two.
            if (_mConfigLoaded == false) {
                LoadControlsConfiguration();
            }
            if (_controls != value) {
                _controls = value;
            }
                // Saves even when the value is unchanged, unlike the other two setters, so
                // assigning Controls always rewrites all three keys.
                SaveControlsConfiguration(); } }

    /// <summary>
    /// Only a real change triggers a save; assigning the current value writes nothing.
    /// </summary>
    public bool VirtualControlVisible {
        get {
            if (_mConfigLoaded == false) {
                LoadControlsConfiguration();
            }
            return _bVirtualControlVisible; }
        set {
            if (_mConfigLoaded == false) {
                LoadControlsConfiguration();
            }
            if (_bVirtualControlVisible != value) {
                _bVirtualControlVisible = value;
                SaveControlsConfiguration();
            }
            
        } }

    /// <summary>
    /// Same lazy-load and save-on-change pattern as VirtualControlVisible; the default is false
    /// when the key is absent.
    /// </summary>
    public bool DPadOnLeft {
        get {
            if (_mConfigLoaded == false) {
                LoadControlsConfiguration();
            }
            return _dpadOnLeft; }
        
        set {
            if (_mConfigLoaded == false) {
                LoadControlsConfiguration();
            }
            if (_dpadOnLeft != value) {
                _dpadOnLeft = value;
                SaveControlsConfiguration();
            }
        } 
    }

    
    public string LevelName {
        get { return _level.name; }
    }
    public bool Results_PrizeToken { get; set; }
    public bool Results_MasteryToken { get; set; }

    /// <summary>
    /// Indexed [x, y] and sized from the level grid in InitLevel; gridSizeX and gridSizeY mirror
    /// its two dimensions and bound every loop over it.
    /// </summary>
    private TileSet[,] _gridTiles;
    private Level _level;
    /// <summary>
    /// Cell of the exit, recorded in InitLevel; IncrementDiamonds replaces the tile at this cell
    /// with an open End tile once enough diamonds are held.
    /// </summary>
    private IntVector2 _endTileCoordinates = IntVector2.zero;


    /// <summary>
    /// Time.time of the previous Playing_Update, used to measure each frame's step; Playing_Start
    /// resets it when play resumes.
    /// </summary>
    private float _lastUpdateTime = 0;
    /// <summary>
    /// Seconds counted against _level.timeToComplete. AddPlayerTime and RespawnPlayer subtract from
    /// it, so it can go negative and leave more than the full limit.
    /// </summary>
    private float _elapsedTime = 0;
    /// <summary>
    /// Counts down during play alongside the clock; while positive, Failed_Start undoes a death.
    /// ContinueCooldown_Update can set it to 2 seconds.
    /// </summary>
    private float _graceTimeLeft =0;
    /// <summary>
    /// Chance in the range 0 to 1 that a dirt cell hides a token, copied from the level in
    /// InitLevel and read by HideToken.
    /// </summary>
    private float _grindPercentage = 0;
    private float _prizePercentage = 0;
    /// <summary>
    /// Tiles waiting to be removed, kept sorted by ascending killTime so ResolveKills can stop at
    /// the first entry still in the future.
    /// </summary>
    private List<KillObj> _killList;
    private bool _applyGravity = true;
    public bool ApplyGravity {
        get { return _applyGravity; }
        set { _applyGravity = value; }
    }
    /// <summary>
    /// When true, Playing_Update keeps consuming frame time but adds none of it to the clock or the
    /// grace counter; the HUD clock is told too.
    /// </summary>
    private bool _stopTime = false;
    public bool StopTime {
        get { return _stopTime; }
        set { _stopTime = value; }
    }
    /// <summary>
    /// Factor applied to every score delta in IncrementScore; Score2x switches it between 1 and 2.
    /// </summary>
    private float _scoreMultiplier = 1f;
    public float ScoreMultiplier {
        get { return _scoreMultiplier; }
    }

    private GameObject _characterTileObj;
    private TilePlayer _characterTileScript;
    public TilePlayer PlayerCharacter {
        get { return _characterTileScript; }
    }

    /// <summary>
    /// Spin rate in degrees per second at the moment of death; Failed_Update scales it down
    /// linearly over Level_DeadTotal seconds.
    /// </summary>
    private const float _deadVelocityRotation = 2000;

    //   Recorded Results
    private int Results_NumDiamonds = 0;
    /// <summary>
    /// Results of the current run, cleared in InitLevel and filled by the Increment methods, the
    /// star thresholds and SaveRecords.
    /// </summary>
    private int Results_Score = 0;
    private int Results_LastHighScore = 0;
    private int Results_Tokens = 0;
    private int Results_Stars = 0;
    private bool Results_FirstWin = false;
    private string Results_NewWorldUnlocked = null;

    /// <summary>
    /// Seconds to wait after the time-bonus tally finishes before moving to PrizeCooldown.
    /// </summary>
    private float CooldownTimeCompleted = 2.0f;
    /// <summary>
    /// Seconds between the end of the death spin and the continue screen.
    /// </summary>
    private float CooldownTimeFailed = 0.5f;
    /// <summary>
    /// Length of the post-continue countdown. Just under 3, so the rounded-up HUD countdown starts
    /// at 3 rather than 4.
    /// </summary>
    private float ContinueCooldownTime = 2.99f;
    /// <summary>
    /// Duration in seconds of the death spin in Failed_Update.
    /// </summary>
    private const float Level_DeadTotal = 2.5f;
    /// <summary>
    /// Time.time stamps marking when the death spin, the current cooldown and the continue
    /// countdown began.
    /// </summary>
    private float Level_DeadStart = 0;
    private float Level_CooldownStart = 0;
    private float Level_ContinueCooldownStart = 0;

    /// <summary>
    /// Latest grab and d-pad input stored by the UI; ResetHUD zeroes the d-pad value.
    /// </summary>
    private bool _grabButtonPressed = false;
    private Vector2 _dpadButtonPressed = Vector2.zero;

    /// <summary>
    /// Flat registry of dynamic tiles. ResolveBoard moves them and the freeze methods search it. It
    /// is null between DeinitLevel and InitLevel, which is why the freeze and unregister methods
    /// check for null.
    /// </summary>
    private List<TileDynamic> _dynamicTiles;
    /// <summary>
    /// Set by RequestBoardRefinement during a frame and consumed once at the end of that
    /// Playing_Update, so many dirt changes cost one RefineBoard pass.
    /// </summary>
    private bool _isBoardRefinementNeeded = false;

    private WorldsInfo _worldInfo;
    public WorldsInfo WorldInfo {
        get { return _worldInfo; }
    }

    private PowerUpManager _powerUpManager;
    /// <summary>
    /// Points awarded for each whole second left when the level is completed; the score passes
    /// through the multiplier as usual.
    /// </summary>
    private const int _timeScoreValue = 10;
    private const float _scoreCountdownTick = 0.05f;
    /// <summary>
    /// Velocity state that Mathf.SmoothDamp carries from frame to frame while the remaining time
    /// drains during the completion tally.
    /// </summary>
    private float _scoreVelocity = 0;
    /// <summary>
    /// Whole seconds left at the last tally step; the score bonus is paid only for the drop since
    /// this value.
    /// </summary>
    private int _prevTimeLeft = 0;

    public static int num = 0;

    /// <summary>
    /// Found in Start and read by RenderHUD for power-up counts and by FinishCompletePrizes to bank
    /// tokens.
    /// </summary>
    private Inventory InventoryConnect;

    /// <summary>
    /// Both calls forward to the HUD, so SetHUD must have been called first.
    /// </summary>
    public void RefreshPowerUps() {
        myHud.RefreshPowerUps();
    }
    public void EnablePowerUpsInHUD(bool green, bool blue, bool yellow, bool red) {
        myHud.EnablePowerups(green, blue, yellow, red);
    }

    protected void Awake() {
        // Only one controller exists at a time. A duplicate destroys its own object and leaves the
        // static reference to the first.
        if (_instance != null && _instance != this) {
            Destroy(gameObject);
            return;
        }
        // First controller to wake keeps the static slot that GetInstance returns.
        _instance = this;
    }

    // Start is called before the first frame update
    protected override void Start()
    {
     
        // Base setup runs first; the state is then forced to Idle, so nothing plays until the
        // camera reaches the player.
        base.Start();
        currentState = State.Idle;
        
        _powerUpManager = GetComponent<PowerUpManager>();
        _worldInfo = WorldsInfo.Load();

        // A leading slash makes GameObject.Find look only for a root-level object with that name.
        InventoryConnect = GameObject.Find("/Inventory").GetComponent<Inventory>();


    }
    /// <summary>
    /// Hands the camera the grid's world extents from GetLevelBounds, so it must run after
    /// gridSizeX and gridSizeY are set; InitLevel calls it last.
    /// </summary>
    public void SetCamera()
    {
        Vector2 worldMin = new Vector2();
        Vector2 worldMax = new Vector2();
        GetLevelBounds(ref worldMin, ref worldMax);

        mainCamera.SetLevelBounds(worldMin, worldMax);

        mainCamera.SetDarkenedCornersColor(Color.black);

 


    }
    /// <summary>
    /// Returns to Idle so the start sequence repeats: Idle_Update waits for the camera to reach the
    /// player before initializing.
    /// </summary>
    public void ReadyToStart()
    {
        currentState = State.Idle;
        RenderHUD();
    }
    #region old  FSM
    /// <summary>
    /// Each value has matching handlers in this class named after it, such as Playing_Start and
    /// Playing_Update. Only the handlers shown here move between states, apart from
    /// WaitForContinue, which none of them leaves.
    /// </summary>
    public enum State {	//state
        Idle,
        Initialize,
        Playing,
        Failed,
        FailedCooldown,
        WaitForContinue,
        ContinueCooldown,
        CompletedCooldown,
        PrizeCooldown,
        Completed
    }
    
    /// <summary>
    /// Keeps the HUD current while the camera pans, then starts the run once the camera's target is
    /// the player.
    /// </summary>
    private void Idle_Update() {
        if ( mainCamera.CurrentTarget == PanTarget.Player) {
            currentState = State.Initialize;
        }
        RenderHUD();
    }
    /// <summary>
    /// Resets the per-run modifiers. Grace starts at zero, so a death straight after the start is
    /// not undone, and the state moves straight on to Playing.
    /// </summary>
    private void Initialize_Start()
    {
        _applyGravity = true;
        _scoreMultiplier = 1;
        _elapsedTime = 0;
        _stopTime = false;
        _graceTimeLeft = 0;
        

        myHud.SetForGame();
        ResetControllerConfig();

        currentState = State.Playing;
    }
    /// <summary>
    /// Resetting the stamp here means time spent in other states, such as cooldowns, is never
    /// counted as play time.
    /// </summary>
    private void Playing_Start()
    {
        _lastUpdateTime = Time.time;
    }
    private void Playing_Update() {
        // The stamp is advanced even when the clock is stopped, so paused time is discarded rather
        // than added later in one step.
        float deltaTime = Time.time - _lastUpdateTime;
        _lastUpdateTime = Time.time;

        if (_stopTime == false) {
            _elapsedTime += deltaTime;
            _graceTimeLeft -= deltaTime;
        }

        // Compares whole seconds. With a limit of 120, an elapsed time of 119.9 truncates to 119
        // and play goes on, while 120.0 triggers the time-up sound and kills the player.
        if ((int)(_elapsedTime) >= _level.timeToComplete) {
            RenderHUD();
            SoundManager.PlaySfx(TimeUpSFX);
            _characterTileScript.KillTile();
        } else
        {
            // Order matters: moves settle first, kills that fall due are removed next, and
            // animation then sees the final positions of the frame.
            ResolveBoard();
            ResolveKills();
            ResolveAnimation();



        

            // Dirt changes made while tiles moved only flagged cells, and one refinement pass here
            // settles them all before the HUD draws.
            if (_isBoardRefinementNeeded) {
                RefineBoard();
                _isBoardRefinementNeeded = false;
            }

            RenderHUD();
        }


    }
    private void Playing_End() {
        
    }
    /// <summary>
    /// Power-ups are cleaned on every death. When time remains and grace is active, the death is
    /// undone at once: a protective blast clears the area, the player revives and play resumes.
    /// </summary>
    private void Failed_Start()
    {
        Level_DeadStart = Time.time;
        GetPowerUpManager().Clean(true);
  

        if (GetTimeLeft() > 0 && _graceTimeLeft > 0) {
            DivineProtection();
            _characterTileScript.Revive();
            currentState = State.Playing;
        
        }
        
            

    }
    private void Failed_Update()
    {
        // Seconds since death. It drives both the spin decay and the exit from this state.
        float dt = Time.time - Level_DeadStart;

        Vector3 euler = _characterTileObj.gameObject.transform.localEulerAngles;
        // The increment shrinks as dt nears Level_DeadTotal. At dt 0.5 with a 60 fps frame of
        // about 0.0167 s, it is 2000 × 0.0167 × 2.0 ≈ 67 degrees. The modulo keeps the angle below
        // 360.
        euler.y = (euler.y + _deadVelocityRotation * Time.deltaTime * (Level_DeadTotal - dt)) % 360;
        _characterTileObj.gameObject.transform.localEulerAngles = euler;

        // After 2.5 seconds of spinning, control moves to the short pre-continue cooldown.
        if (dt > Level_DeadTotal) {
            currentState = State.FailedCooldown;
        }

    }

    
    private void FailedCooldown_Start()
    {
        Level_CooldownStart = Time.time;
    }
    /// <summary>
    /// Once 0.5 s has passed, the state moves to WaitForContinue, the UI moves forward to the
    /// screen named "continue", and Continue.isDestroy is set.
    /// </summary>
    private void FailedCooldown_Update() {
        
        if (Time.time >= (Level_CooldownStart + CooldownTimeFailed) ) {
           
            currentState = State.WaitForContinue;           

            UIController.GetInstance().MoveForward("continue");
            Continue.isDestroy = true;
            Debug.Log("have-------------------------------find---------------------------????????????????");


           
        }
    }

    /// <summary>
    /// Neither WaitForContinue handler changes state, so the controller stays here until
    /// currentState is set from outside these handlers.
    /// </summary>
    private void WaitForContinue_Start()
    {
        
    }

    private void WaitForContinue_Update() {

    }

    /// <summary>
    /// The player is revived as the countdown begins, not when it ends, so the character is back on
    /// the board while the HUD counts down.
    /// </summary>
    private void ContinueCooldown_Start()
    {
        _characterTileScript.Revive();

        Level_ContinueCooldownStart = Time.time;
    }
    private void ContinueCooldown_Update()
    {
        // Also draws the countdown, because RenderHUD checks for this state.
        RenderHUD();

        // Play resumes only after the full 2.99 s. The Playing_Start handler then resets the frame
        // stamp, so the countdown does not drain the clock.
        if (Time.time >= (Level_ContinueCooldownStart + ContinueCooldownTime) ) {
            if (_resetGraceCounter) {
                _graceTimeLeft = 2.0f;
                _resetGraceCounter = false; 
            }
            // After the grace reset, so the immunity particles last the new grace time.
            DivineProtection();
            currentState = State.Playing;

        }
    }

    #region  Level completion

    /// <summary>
    /// The two sounds play together at reduced volume, and the camera zooms in for the tally.
    /// </summary>
    private void CompletedCooldown_Start()
    {
        // on enter cooldown
        SoundManager.PlaySfx(LevelComleteSFX, 0.6f);
        SoundManager.PlaySfx(WootSFX, 0.6f);

        mainCamera.ZoomIn = true;

        // Whole seconds left, stored as the tally's starting point so that only seconds drained
        // from here earn points.
        int remaining = (int)(_level.timeToComplete - (int)_elapsedTime);
        _prevTimeLeft = remaining;

        myHud.SetForCooldown();

        
    }
    /// <summary>
    /// Drains the remaining time into score, then waits CooldownTimeCompleted seconds before the
    /// prize step.
    /// </summary>
    private void CompletedCooldown_Update()
    {
        PlayerPrefs.SetInt("CompletedCooldown_Update", 1);
        ResolveAnimation();

        // When the whole-second count drops, each lost second pays _timeScoreValue points. A drop
        // from 30 to 27 in one frame adds 10 × 3 = 30, before the multiplier.
        int remaining = (int)(_level.timeToComplete - (int)_elapsedTime);
        if (remaining != _prevTimeLeft) {
            IncrementScore(_timeScoreValue*(_prevTimeLeft-remaining));
            RenderHUD();
            _prevTimeLeft = remaining;
        }

        if (remaining > 0) {
            
            // Eases the clock towards the limit over about half a second. Within 0.25 s of the
            // limit it snaps there, because SmoothDamp only approaches its target.
            _elapsedTime = Mathf.SmoothDamp(_elapsedTime, _level.timeToComplete, ref _scoreVelocity, 0.5f);
            if ((_level.timeToComplete-_elapsedTime) < 0.25f) {
                _elapsedTime = _level.timeToComplete;
            }
            RenderHUD();
            // The stamp is refreshed every frame while time is still draining, so the completion
            // wait starts only once the remaining time reaches zero.
            Level_CooldownStart = Time.time;
        } else if (Time.time >= (Level_CooldownStart + CooldownTimeCompleted)) {
            currentState = State.PrizeCooldown;
        }
    }

    /// <summary>
    /// Power-ups are cleaned before the results are banked and saved.
    /// </summary>
    private void PrizeCooldown_Start() {
        GetPowerUpManager().Clean(true);

        //add prize screen
        bool bPearlWin = false;
        if (bPearlWin) {
            SoundManager.PlaySfx("UI/SFX/BDAud_PUFanfare");
            BubbleManager.GetInstance().CreatePrizeBubble(GetPlayer().transform.position, FinishCompletePrizes);
        } else {
            FinishCompletePrizes();
        }
    }

    /// <summary>
    /// Banks the run's tokens in the inventory and saves records, then starts the fade. The state
    /// becomes Completed at once, so WonLevel is already true while the fade runs.
    /// </summary>
    private void FinishCompletePrizes()
    {
        InventoryConnect.AddItem(TileId.Token, Results_Tokens);
    
        SaveRecords();
        UIController.GetInstance().FadeToBlack(FinishCompleteCooldown);
        currentState = State.Completed;
    }
    
    /// <summary>
    /// Callback for the fade started in FinishCompletePrizes; it hands control to the UI's level
    /// finish.
    /// </summary>
    private void FinishCompleteCooldown()
    {
        UIController.GetInstance().FinishLevel();
    }
    private void Completed_Start() {
    }
    #endregion

    #endregion
    /// <summary>
    /// The player resolves input and position first. Every other registered dynamic tile then
    /// resolves its position, so enemies react to where the player already stands this frame.
    /// </summary>
    private void ResolveBoard() {
        _characterTileScript.ResolveInput();
        _characterTileScript.ResolveTilePosition();

        // The count is captured once, so tiles registered during the loop are first resolved next
        // frame.
        for (int i = 0, n = _dynamicTiles.Count; i < n; ++i) {
            TileDynamic tile = _dynamicTiles[i];
            if (tile.gameObject != _characterTileObj) {
                tile.ResolveTilePosition();
            }
        }
    }

    /// <summary>
    /// The player animates first. Other tiles are found by walking the grid cells rather than the
    /// flat registry, so a tile animates only while it sits in a cell's list.
    /// </summary>
    private void ResolveAnimation()
    {

        _characterTileScript.AnimateTile();
        



        IntVector2 gridPos = IntVector2.zero;
        for (gridPos.x = 0; gridPos.x < gridSizeX; gridPos.x++) {
            for (gridPos.y = 0; gridPos.y < gridSizeY; gridPos.y++) {
                for (int i = 0, n = _gridTiles[gridPos.x, gridPos.y].dynamicTiles.Count; i < n; ++i) {
                    if (_gridTiles[gridPos.x, gridPos.y].dynamicTiles[i].gameObject != _characterTileObj) {
                        _gridTiles[gridPos.x, gridPos.y].dynamicTiles[i].AnimateTile();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Works from the front of the time-sorted list and stops at the first entry not yet due.
    /// Processed entries are removed together afterwards, so indices stay valid during the loop.
    /// </summary>
    private void ResolveKills() {
        int killed = 0;
        for (; killed < _killList.Count;  killed++) {
        
            KillObj obj = _killList[killed];
            if (obj.killTime > Time.time) {
                break;
            }

            IntVector2 pos = obj.tile.tileGridPosition;
            // A dynamic tile is taken out of its cell's list. A static tile is replaced by an
            // Empty tile with no openings, so the cell never lacks a static tile.
            if (obj.tile is TileDynamic) {
                if (_gridTiles[pos.x, pos.y].dynamicTiles != null) {
                    _gridTiles[pos.x, pos.y].dynamicTiles.Remove(obj.tile as TileDynamic);
                }
            }
            else {
                SetTile(obj.tile.tileGridPosition, TileId.Empty, TileDirection._0000);
            }

            // The tile is told it is buried before its object is pooled or destroyed. Pooled
            // objects are also removed from the flat registry.
            obj.tile.OnBuried();

            if (ObjectPool.Instance.IsPooled(obj.tile.name)) {
                UnregisterDynamicTile(obj.tile as TileDynamic);
                ObjectPool.Instance.PoolObject(obj.tile.gameObject);
            } else {
                GameObject.Destroy(obj.tile.gameObject);
            }
        }

        if (killed > 0) {
            _killList.RemoveRange(0, killed);
        }
    }

    /// <summary>
    /// Freezes every registered tile that carries a TileEnemy component. Without a loaded level the
    /// registry is null and nothing happens.
    /// </summary>
    public void FreezeAllEnemies() {
        if (_dynamicTiles == null) {
            return;
        }
        for (int i = _dynamicTiles.Count, l = 0; l < i; ++l) {
            TileEnemy tileEnemy = _dynamicTiles[l].GetComponent<TileEnemy>();
            if (tileEnemy != null) {
                tileEnemy.Freeze();
            }
        }
    }
    /// <summary>
    /// Mirror of FreezeAllEnemies, calling Unfreeze on the same set of tiles.
    /// </summary>
    public void UnfreezeAllEnemies() {
        if (_dynamicTiles == null) {
            return;
        }
        for (int i = _dynamicTiles.Count, l = 0; l < i; ++l) {
            TileEnemy tileEnemy = _dynamicTiles[l].GetComponent<TileEnemy>();
            if (tileEnemy != null) {
                tileEnemy.Unfreeze();
            }
        }
    }
    /// <summary>
    /// Extra time is taken off the elapsed count. With a 120 s limit and 100 s elapsed, adding 15
    /// leaves 85 elapsed and 35 s on the clock.
    /// </summary>
    public void AddPlayerTime(float fExtraTime)
    {
        _elapsedTime -= fExtraTime;
    }
    public Level GetLevel() {
        return _level;
    }
    public PowerUpManager GetPowerUpManager() {
        return _powerUpManager;
    }

    /// <summary>
    /// Null or already-killed tiles are ignored, so repeated hits from explosions cause no double
    /// removal. KillTile returns the delay before the tile is removed.
    /// </summary>
    public void Kill(TileBasic t, TileBasic killer) {
        if (t == null || t.killed == true) {
            return;
        }

        float delay = t.KillTile();
        // The player is never queued for removal; its death is only reported, and only when a
        // killer is given.
        if (t is TilePlayer) {
            if (killer != null) {
                ReportPlayerKilled(killer);
            }
        } else {
            // Add killed tiles to the list in sorted order
           
            KillObj obj = new KillObj();
            obj.killTime = Time.time + delay;
            obj.tile = t;

            // Walks back from the end past every entry with an equal or later time. For times
            // [1.0, 2.0, 2.0] and a new 2.0, the scan stops at index 0, and the new entry goes in
            // at index 1, ahead of the earlier 2.0 entries.
            int i = _killList.Count;
            for (; i > 0; i--) {
                KillObj wkobj = _killList[i - 1];
                if (wkobj.killTime < obj.killTime) {
                    break;
                }
            }
            _killList.Insert(i, obj);
            
        }
    }

    /// <summary>
    /// Bounds check used by every grid access that might go off the board.
    /// </summary>
    bool ValidateTileCoords(IntVector2 v) {
        return v.x >= 0 && v.y >= 0 && v.x < gridSizeX && v.y < gridSizeY;
    }

    // map info
    public int gridSizeX;
    /// <summary>
    /// Set in InitLevel from the array's dimensions and left as they are by DeinitLevel.
    /// </summary>
    public int gridSizeY;

    public TileSet GetTile(IntVector2 pos) {
        TileSet tileArray;
        if (ValidateTileCoords(pos)) {
            tileArray = _gridTiles[pos.x, pos.y];
        }
        else {
            // Off-grid lookups return a fresh empty TileSet instead of throwing. Neighbour checks
            // at the board edge therefore see no static tile and no dynamic tiles.
            tileArray = new TileSet();
        }
        return tileArray;
    }
    public void RegisterDynamicTile(TileDynamic tile) {
        _dynamicTiles.Add(tile);
    }
    public void UnregisterDynamicTile(TileDynamic tile) {
        if (_dynamicTiles != null) {
            _dynamicTiles.Remove(tile);
        }
    }




    /// <summary>
    /// Replaces the content for one layer of the cell. A dynamic ID pools or destroys every dynamic
    /// tile already there, so the new tile is left alone in the list. A static ID destroys the old
    /// static tile. Off-grid positions return null and create nothing.
    /// </summary>
    public TileBasic SetTile(IntVector2 pos, TileId tileID, TileDirection tileDir = TileDirection._urdl) {
        if (ValidateTileCoords(pos) == false) {
            return null;
        }

        TileBasic result = null;
        TileSet tileArray = _gridTiles[pos.x, pos.y];

        if (TileTypes.TileTypeIsDynamic(tileID)) {
            List<TileDynamic> dynamicTiles = tileArray.dynamicTiles;
            if (dynamicTiles != null) {
                for (int i = 0, n = dynamicTiles.Count; i < n; ++i) {
                    TileDynamic dynamicTile = dynamicTiles[i];
                    if (ObjectPool.Instance.IsPooled(dynamicTile.gameObject.name)) {
                        UnregisterDynamicTile(dynamicTile);
                        ObjectPool.Instance.PoolObject(dynamicTile.gameObject);
                    }
                    else {
                        GameObject.Destroy(dynamicTile.gameObject);
                    }
                }
                dynamicTiles.Clear();
            } else {
                dynamicTiles = new List<TileDynamic>();
            }
 
            result = TileTypes.CreateTile(this, pos, tileID, tileDir);
            dynamicTiles.Add(result as TileDynamic);
            tileArray.dynamicTiles = dynamicTiles;
        } else {
            if (tileArray.staticTile != null) {
                GameObject.Destroy(tileArray.staticTile.gameObject);
                tileArray.staticTile = null;
            }
            result = TileTypes.CreateTile(this, pos, tileID, tileDir);
            tileArray.staticTile = result;
        }
        return result;
    }

    /// <summary>
    /// Adds a dynamic tile beside any already in the cell, creating the list if needed. A static
    /// ID, like an off-grid position, creates nothing and returns null.
    /// </summary>
    public TileBasic InsertTile(IntVector2 pos, TileId tileID, TileDirection tileDir = TileDirection._urdl) {
        TileBasic result = null;
        if (ValidateTileCoords(pos) == false) {
            return null;
        }

        if (TileTypes.TileTypeIsDynamic(tileID)) {
            if (_gridTiles[pos.x, pos.y].dynamicTiles == null) {
                _gridTiles[pos.x, pos.y].dynamicTiles = new List<TileDynamic>();
            }
            result = TileTypes.CreateTile(this, pos, tileID, tileDir);
            _gridTiles[pos.x, pos.y].dynamicTiles.Add(result as TileDynamic);
        }
        return result;
    }

    /// <summary>
    /// Clears one bit for the side the move crosses: 8 for positive y, 4 for positive x, 2 for
    /// negative y and 1 for negative x. The checks run in that order, so only one bit is cleared
    /// even for a diagonal. A state of 15 moved along positive x becomes 15 &amp; ~4 = 11. A zero
    /// direction leaves the state as it is.
    /// </summary>
    TileDirection CalculateNextDirtState(TileDirection dirtBefore, IntVector2 Direction) {
        int state = (int)dirtBefore;
        if (Direction.x != 0 || Direction.y != 0) {

            int mask = 0;
            if (Direction.y > 0) {
                mask = ~8;
            } else if (Direction.x > 0) {
                mask = ~4;
            } else if (Direction.y < 0) {
                mask = ~2;
            } else if (Direction.x < 0) {
                mask = ~1;
            }

            state = state & mask;
        }
        
        return (TileDirection)state;
    }

    /// <summary>
    /// Moves a dynamic tile one step. The tile runs exit and enter callbacks, carves dirt along its
    /// path unless it lands on an exit tile, and updates the cell lists and its own grid position
    /// only at the end.
    /// </summary>
    public void MoveTile(TileDynamic tile, IntVector2 next) {
        if (!ValidateTileCoords(next)) {
            return;
        }
        if (tile.tileGridPosition == next) {
            return;
        }

        if (_gridTiles[tile.tileGridPosition.x, tile.tileGridPosition.y].dynamicTiles == null) {
            return;
        }

        // check for diagonal move and slant tile.  force an intermediate step at the slant tile.
        IntVector2 temp = next - tile.tileGridPosition;
        // A diagonal move is split into two orthogonal legs through an intermediate cell. xOffset
        // always holds the first leg and yOffset the second, even when the first leg is vertical.
        if (temp.x != 0 && temp.y != 0) {
            IntVector2 xOffset = temp;
            IntVector2 yOffset = temp;
            IntVector2 origin = tile.tileGridPosition;
            IntVector2 final = next;

            IntVector2 intermediatePos;
            TileSlant slantTile = _gridTiles[tile.tileGridPosition.x, tile.tileGridPosition.y].staticTile as TileSlant;
            // On a slant, the slant picks the intermediate cell, and the first leg is vertical
            // when that cell shares the mover's column. Otherwise the horizontal leg goes first:
            // from (3,5) to (4,6), the legs are (1,0) then (0,1) through (4,5).
            if (slantTile != null) {
                intermediatePos = slantTile.GetIntermediateTile(temp);
                if (tile.tileGridPosition.x == intermediatePos.x) {
                    xOffset.x = 0;
                    yOffset.y = 0;
                }
                else {
                    xOffset.y = 0;
                    yOffset.x = 0;
                }
            }
            else {
                xOffset.y = 0;
                yOffset.x = 0;
                intermediatePos = tile.tileGridPosition + xOffset;
            }
            TileSet oldLocation = GetTile(tile.tileGridPosition);
            TileSet newLocation = GetTile(next);
            TileSet intermediateLocation = GetTile(intermediatePos);

            // The tile is still in the old cell's list during these callbacks, so the old
            // location's own dynamic tiles, the mover included, receive the exit.
            OnDynamicTileExit(tile, oldLocation);
            OnDynamicTileEnter(tile, intermediateLocation);
            OnDynamicTileExit(tile, intermediateLocation);
            OnDynamicTileEnter(tile, newLocation);

            // Each leg clears the side of the cell it leaves and the facing side of the cell it
            // enters, which turns dirt into Empty tiles with those openings.
            if (!(newLocation.staticTile is TileEnd)) {
                UpdateDirtDirection(tile, origin, xOffset, false);
                UpdateDirtDirection(tile, intermediatePos, -xOffset, true);
                UpdateDirtDirection(tile, intermediatePos, yOffset, false);
                UpdateDirtDirection(tile, final, -yOffset, true);
            }
        } else {
            TileSet oldLocation = GetTile(tile.tileGridPosition);
            TileSet newLocation = GetTile(next);

            OnDynamicTileExit(tile, oldLocation);
            OnDynamicTileEnter(tile, newLocation);
            if (!(newLocation.staticTile is TileEnd)) {
                // Uses the old position, because SetTileGridPosition has not run yet.
                UpdateDirtDirection(tile, tile.tileGridPosition, temp, false);
                UpdateDirtDirection(tile, next, -temp, true);
            }
        }
        // The list bookkeeping comes after the callbacks, so no callback sees the mover in both
        // cells at once.
        _gridTiles[next.x, next.y].dynamicTiles.Add(tile);
        _gridTiles[tile.tileGridPosition.x, tile.tileGridPosition.y].dynamicTiles.Remove(tile);
        tile.SetTileGridPosition(next, false);
    }

    /// <summary>
    /// The static tile is notified first, then each dynamic tile already in the cell. Callers move
    /// the mover into the list only afterwards, so it is not notified of its own arrival.
    /// </summary>
    public void OnDynamicTileEnter(TileDynamic enteringTile, TileSet location) {
        location.staticTile.OnDynamicTileEnter(enteringTile);
        // check all dynamic tiles at location
        if (location.dynamicTiles != null) {
            for (int i = 0, n = location.dynamicTiles.Count; i < n; ++i) {
                location.dynamicTiles[i].OnDynamicTileEnter(enteringTile);
            }
        }
    }
    /// <summary>
    /// The mover is usually still in this cell's list, so it receives its own exit along with the
    /// other occupants.
    /// </summary>
    public void OnDynamicTileExit(TileDynamic enteringTile, TileSet location) {
        location.staticTile.OnDynamicTileExit(enteringTile);
        // check all dynamic tiles at location
        if (location.dynamicTiles != null) {
            for (int i = 0, n = location.dynamicTiles.Count; i < n; ++i) {
                location.dynamicTiles[i].OnDynamicTileExit(enteringTile);
            }
        }
    }

    // teleport to a specified tile
    public void TeleportTile(TileDynamic tile, IntVector2 pos) {
        if (!ValidateTileCoords(pos)) {
            return;
        }

        if (tile.tileGridPosition == pos) {
            return;
        }

        if (_gridTiles[tile.tileGridPosition.x, tile.tileGridPosition.y].dynamicTiles == null) {
            return;
        }

        TileSet oldLocation = GetTile(tile.tileGridPosition);
        TileSet newLocation = GetTile(tile.tileGridPositionNext);

        OnDynamicTileExit(tile, oldLocation);
        OnDynamicTileEnter(tile, newLocation);

        _gridTiles[tile.tileGridPositionNext.x, tile.tileGridPositionNext.y].dynamicTiles.Add(tile);
        _gridTiles[tile.tileGridPosition.x, tile.tileGridPosition.y].dynamicTiles.Remove(tile);

        tile.SetTileGridPosition(tile.tileGridPositionNext, true);
    }

    // Request to move (tile) in a direction.  The destination tile is returned.
    public IntVector2 GetDestinationForDirection(TileDynamic mover, IntVector2 direction) {
        IntVector2 moverPos = mover.tileGridPosition;
        // A free-floating tile may be partway between cells. diff points from its world position
        // to the grid cell it is heading for.
        if (mover.isFreeFloat)  //for power UP
        {
            Vector2 diff = ((Vector2)(mover.tileGridPosition) - mover.tileWorldPosition);
            Vector2 x = diff;
            Vector2 y = diff;
            x.y = 0.0f;
            y.x = 0.0f;

            Vector2 directionAsVector = (Vector2)direction;
            Vector2 xDir = directionAsVector;
            Vector2 yDir = directionAsVector;
            xDir.y = 0.0f;
            yDir.x = 0.0f;

            bool attemptToMove = false;
            // A new exit is sought when the tile is within 0.01 units of its cell, when the input
            // opposes the remaining travel on either axis, or when the input is perpendicular to
            // it. With diff (0.5, 0), input (0, 1) gives two zero dots and is tried, while input
            // (1, 0) gives a positive dot and keeps the current target.
            if (diff.sqrMagnitude < 0.0001f) {
                attemptToMove = true;
            } else if (Vector2.Dot(x, xDir) < 0) {
                attemptToMove = true;
            } else if (Vector2.Dot(y, yDir) < 0) {
                attemptToMove = true;
            } else if ((Vector2.Dot(x, xDir) == 0f) && (Vector2.Dot(y, yDir) == 0f)) {
                attemptToMove = true;
            }

            if (attemptToMove) {
                var currentTile = GetTile(moverPos);
                if (currentTile.staticTile != null) {
                    moverPos = currentTile.staticTile.ExitTo(mover, direction);
                }
            }
            
        } else {
            var currentTile = GetTile(moverPos);
            if (currentTile.staticTile != null) {
                moverPos = currentTile.staticTile.ExitTo(mover, direction);
            }
        }
        return moverPos;
    }


    // this update occurs every time a tile moves, so we need to update the surrounding tiles
    void UpdateDirtDirection(TileDynamic tile, IntVector2 position, IntVector2 direction, bool enter) {
        var tileAtIndex = _gridTiles[position.x, position.y];

        TileBasic tileProperties = tileAtIndex.staticTile;
        TileId tileType = tileProperties.tileType;
        if (tileType == TileId.Dirt || tileType == TileId.Empty) {
            TileDirection prevDirection = tileProperties.direction;
            TileDirection newDirection = CalculateNextDirtState(prevDirection, direction);
            if (newDirection != prevDirection) {
                GameObject.Destroy(tileProperties.gameObject);
                SetTile(position, TileId.Empty, newDirection);
                // refine surrounding tiles
                RefineSurroundingTiles(position);
            }
        }
    }

    /// <summary>
    /// Pools or destroys every dynamic tile in the cell, then gives the cell a fresh empty list.
    /// Pooled objects are also removed from the flat registry.
    /// </summary>
    public void DestroyDynamicTile(IntVector2 dstPos) {
        TileSet tileArray = _gridTiles[dstPos.x, dstPos.y];
        if (tileArray.dynamicTiles != null) {
            for (int i = 0, n = tileArray.dynamicTiles.Count; i < n; ++i) {
                TileDynamic dynamicTile = tileArray.dynamicTiles[i];
                if (ObjectPool.Instance.IsPooled(dynamicTile.gameObject.name)) {
                    UnregisterDynamicTile(dynamicTile);
                    ObjectPool.Instance.PoolObject(dynamicTile.gameObject);
                }
                else {
                    GameObject.Destroy(dynamicTile.gameObject);
                }
            }
        }
        _gridTiles[dstPos.x, dstPos.y].dynamicTiles = new List<TileDynamic>();
    }

    /// <summary>
    /// Null until SetHUD. RenderHUD and DestroyHUD check for that; the other HUD helpers expect it
    /// to be set.
    /// </summary>
    private ScreenHUD myHud;
    public void ShowHUD() {
        myHud.gameObject.SetActive(true);
    }
    public void HideHUD() {
        myHud.gameObject.SetActive(false);
    }
    /// <summary>
    /// Reads _level through ResetHUD, so a level must be initialized before the HUD is attached.
    /// </summary>
    public void SetHUD(GameObject theHud)
    {
        myHud = theHud.GetComponent<ScreenHUD>();
        ResetHUD();
        ResetControllerConfig();
        
      
    }
    /// <summary>
    /// Passes the time limit, the diamond goal and the three score thresholds, sets the clock to
    /// whole seconds, and clears any held d-pad input.
    /// </summary>
    public void ResetHUD() {
        myHud.Reset(
            _level.timeToComplete,
            _level.diamondsToComplete,
            _level.scoreThreshold[0],
            _level.scoreThreshold[1],
            _level.scoreThreshold[2]);
        myHud.time = (int)_level.timeToComplete;
        SetDpadState(Vector2.zero);

        
    }
    public void ResetControllerConfig()
    {
        // Arguments are evaluated left to right, so the Controls getter loads the stored settings
        // before the _dpadOnLeft field is read.
        UIController.GetInstance().ResetControllerConfig(Controls, _dpadOnLeft);

    }
    public void DestroyHUD() {
        if (null != myHud) {
            GameObject.Destroy(myHud.gameObject);
        }
        myHud = null;
    }

    /// <summary>
    /// Pushes the full run state each call, including the four power-up counts from the inventory.
    /// </summary>
    void RenderHUD() {
        if (myHud != null) {
            myHud.SetScore(Results_Score);
            myHud.SetTreasureChests(Results_Tokens);
            myHud.SetClock(GetTimeLeft(), StopTime);
            myHud.SetDiamonds(Results_NumDiamonds, _level.diamondsToComplete);

            myHud.SetPowerupBlueLabel(InventoryConnect.GetItemCount(TileId.StopTime));
            myHud.SetPowerupYellowLabel(InventoryConnect.GetItemCount(TileId.Score2x));
            myHud.SetPowerupRedLabel(InventoryConnect.GetItemCount(TileId.Dynamite));
            myHud.SetPowerupGreenLabel(InventoryConnect.GetItemCount(TileId.FreeFloat));


            if (currentState == State.ContinueCooldown) {
                // Seconds left, rounded up. After 0.5 s of 2.99 the value is 2.49 and shows 3;
                // after 2.0 s it is 0.99 and shows 1, so 0 never appears before play resumes.
                float dt = ContinueCooldownTime - (Time.time - Level_ContinueCooldownStart);
                myHud.CooldownCountdown(Mathf.CeilToInt(dt));
            }
        }
    }

    /// <summary>
    /// Power-ups are cleaned and the old board is torn down before the grid is expanded and its
    /// tile assets loaded. The HUD is reset only if one is attached.
    /// </summary>
    public void ResetLevel(Level lvl, int expansion = 0) {
        _powerUpManager.Clean(true);
        DeinitLevel();

        lvl.grid.ExpandBy(expansion);
        TileTypes.LoadLevelTileAssets(lvl.grid);

        InitLevel(lvl);
        mainCamera.ZoomOutInstant();

        if (myHud != null) {
            ResetHUD();
            
        }
    }

    /// <summary>
    /// Builds the board row by row, places hidden tokens and end tiles, refines cells, and resets
    /// results and timers. It finishes by fitting the camera.
    /// </summary>
    public void InitLevel(Level lvl)
    {
        Debug.Log("====================InitLevel=======================");

        ApplyGravity = true;

        _level = lvl;
        _grindPercentage = _level.tokenPctChance;
        _prizePercentage = 0;

        // Every cell's TileSet is created in the loop below; an entry stays unfilled only if the
        // level grid lookup throws first.
        _gridTiles = new TileSet[_level.grid.width, _level.grid.height];

        IntVector2 gridPos = new IntVector2();
        gridSizeX = _gridTiles.GetLength(0);
        gridSizeY = _gridTiles.GetLength(1);
        
        _dynamicTiles = new List<TileDynamic>();

        for (gridPos.y = 0; gridPos.y < gridSizeY; gridPos.y++) {
            for (gridPos.x = 0; gridPos.x < gridSizeX; gridPos.x++) {
                try {
                    TileId tileId = _level.grid.GetTile(gridPos);
                    _gridTiles[gridPos.x, gridPos.y] = new TileSet();

                    // A dynamic ID first creates its dynamic tile, then the second call gives the
                    // cell an Empty static tile underneath with the default direction.
                    if (TileTypes.TileTypeIsDynamic(tileId)) {
                        SetTile(gridPos, tileId);
                        SetTile(gridPos, TileId.Empty);

                        // The player's cell has just been filled by SetTile, so its dynamic list
                        // holds only the player, at index 0.
                        if (tileId == TileId.Player) {
                            _characterTileObj = _gridTiles[gridPos.x, gridPos.y].dynamicTiles[0].gameObject;
                            _characterTileScript = _gridTiles[gridPos.x, gridPos.y].dynamicTiles[0] as TilePlayer;
                        }
                    } else {
                        // The exit's open state comes from the level's diamond goal, not from the
                        // ID stored in the grid: any goal above zero starts it closed.
                        if ( tileId == TileId.End || tileId == TileId.EndClosed ) {
                            if (lvl.diamondsToComplete > 0) {
                                tileId = TileId.EndClosed;
                            }
                            else {
                                tileId = TileId.End;
                            }
                        }


                        TileDirection tileDir = TileDirection._urdl;
                        // Empty cells start with no openings; refinement then works out their
                        // edges from their neighbours.
                        if (tileId == TileId.Empty) {
                            tileDir = TileDirection._0000;
                        }

                        SetTile(gridPos, tileId, tileDir);
                        // Hidden Tokens
                        if (tileId == TileId.Dirt) {
                            HideToken(gridPos, false);
                        }

                        // Each exit found overwrites _endTileCoordinates, so the last one in row
                        // order is the one IncrementDiamonds opens.
                        if (tileId == TileId.EndClosed || tileId == TileId.End) {
                            _endTileCoordinates = gridPos;
                            TileEnd tileEnd = _gridTiles[gridPos.x, gridPos.y].staticTile.GetComponent<TileEnd>();
                            if (tileEnd != null) {
                                tileEnd.DiamondsToComplete = _level.diamondsToComplete;
                            }
                        }
                    }
                } catch (Exception) {
                }
            }
        }

        // Decorations
        try {
            if (_level.grid.decorations != null) {
                for (int i = 0, n = _level.grid.decorations.Length; i < n; ++i) {
                    TileTypes.CreateDecoration(_level.grid.decorations[i].Value.gridPos, _level.grid.decorations[i].Key, _level.grid.decorations[i].Value.scale);
                }
            }
        } catch (Exception) {

        }
        
        
        try {
            // Cells holding dynamic tiles are refined first, then RefineBoard handles every cell
            // still flagged.
            for (gridPos.y = 0; gridPos.y < gridSizeY; gridPos.y++) {
                for (gridPos.x = 0; gridPos.x < gridSizeX; gridPos.x++) {
                    // Only a cell whose TileSet failed to load throws here; the catch then stops
                    // the whole initial dynamic-cell refinement pass at that point.
                    if (_gridTiles[gridPos.x, gridPos.y].dynamicTiles.Count > 0) {
                        RefineTile(gridPos);
                    }
                }
            }
        }catch(Exception) {

        }






        RefineBoard();

        // Created fresh for the run, after the board is built.
        _killList = new List<KillObj>();    

        mainCamera.SetPlayer(_characterTileObj);
        mainCamera.ZoomOutInstant();

        Results_NumDiamonds = 0;
        Results_Score = 0;
        Results_Tokens = 0;
        Results_PrizeToken = false;
        Results_MasteryToken = false;
        Results_Stars = 0;
        Results_FirstWin = false;
        Results_NewWorldUnlocked = null;
        // Recomputes stars from a score of zero. A level whose first threshold is 0 starts with
        // one star.
        IncrementScore(0);

        if (_characterTileScript != null) {
            _characterTileScript.EnterLevel();
        }

        // The clock starts at zero here, and Playing_Start resets the frame stamp again when play
        // actually begins.
        _elapsedTime = 0;
        _lastUpdateTime = Time.time;

        _stopTime = false;
        
        SetCamera();
    }

    /// <summary>
    /// The registry is dropped before the grid walk. UnregisterDynamicTile then finds it null and
    /// does nothing while pooled tiles are returned.
    /// </summary>
    public void DeinitLevel()
    {
        if (_dynamicTiles != null) {
            _dynamicTiles.Clear();
            _dynamicTiles = null;
        }

        if (_gridTiles != null) {
            for (int y = 0; y < gridSizeY; y++)
            {
                for (int x = 0; x < gridSizeX; x++)
                {
                    // Destroys every cell's static object, then pools or destroys its dynamic
                    // tiles, and leaves both slots empty.
                    GameObject.Destroy(_gridTiles[x, y].staticTile.gameObject);
                    _gridTiles[x, y].staticTile = null;

                    for (int i = 0, n = _gridTiles[x, y].dynamicTiles.Count; i < n; ++i) {
                        TileDynamic dynamicTile = _gridTiles[x, y].dynamicTiles[i];
                        if (ObjectPool.Instance.IsPooled(dynamicTile.gameObject.name)) {
                            UnregisterDynamicTile(dynamicTile);
                            ObjectPool.Instance.PoolObject(dynamicTile.gameObject);
                        }
                        else {
                            GameObject.Destroy(dynamicTile.gameObject);
                        }
                    }

                    _gridTiles[x, y].dynamicTiles = null;
                }
            }
        }
        _gridTiles = null;

        TileDecoration.DestroyAll();

        _killList = null;

        if (_characterTileObj != null) {
            GameObject.Destroy(_characterTileObj.gameObject);
        }

        _characterTileObj = null;
        _characterTileScript = null;

        mainCamera.SetPlayer(null);
        // Run last, after all tile and decoration objects have been released.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Random.Range with floats includes both ends. A chance of 0.1 hides a token under roughly one
    /// dirt cell in ten, and force skips the roll.
    /// </summary>
    public void HideToken(IntVector2 pos, bool force)
    {
        if (UnityEngine.Random.Range(0f, 1f) < _grindPercentage || force) {
            // The token is appended to the cell's list without replacing what is already there.
            _gridTiles[pos.x, pos.y].dynamicTiles.Add(TileTypes.CreateTile(this, pos, TileId.Token) as TileDynamic);
        }
    }

    public void RequestBoardRefinement() {
        _isBoardRefinementNeeded = true;
    }
    /// <summary>
    /// Refines only cells whose static tile carries the refine flag; RefineTile clears the flag
    /// again.
    /// </summary>
    public void RefineBoard() {
        IntVector2 gridPos = new IntVector2();
        for (gridPos.y = 0; gridPos.y < gridSizeY; gridPos.y++) {
            for (gridPos.x = 0; gridPos.x < gridSizeX; gridPos.x++) {
                if (_gridTiles[gridPos.x, gridPos.y].staticTile.refine) {
                    RefineTile(gridPos);
                }
            }
        }
    }

    /// <summary>
    /// Flags the clamped 3x3 block around the cell, so at corner (0,0) only x 0–1 and y 0–1 are
    /// marked. The actual work waits for the deferred pass.
    /// </summary>
    public void RefineSurroundingTiles(IntVector2 v) {
        int minX = Mathf.Max(0, v.x - 1);
        int maxX = Mathf.Min(gridSizeX - 1, v.x + 1);
        int minY = Mathf.Max(0, v.y - 1);
        int maxY = Mathf.Min(gridSizeY - 1, v.y + 1);

        for (v.y = minY; v.y <= maxY; v.y++) {
            for (v.x = minX; v.x <= maxX; v.x++) {
                _gridTiles[v.x, v.y].staticTile.refine = true;
            }
        }
        RequestBoardRefinement();
    }
    /// <summary>
    /// Recomputes the edge shape of Empty, Wall and Slant tiles from their four neighbours. The
    /// tile is rebuilt only when the shape changes.
    /// </summary>
    private void RefineTile(IntVector2 v) {
        TileBasic tb = _gridTiles[v.x, v.y].staticTile;
        if (tb.tileType == TileId.Empty) {
            TileSet tpUp = GetTile(v + IntVector2.up);
            TileSet tpRight = GetTile(v + IntVector2.right);
            TileSet tpDown = GetTile(v + IntVector2.down);
            TileSet tpLeft = GetTile(v + IntVector2.left);

            TileDirection dir = TileDirection._0000;
            
            // For an Empty tile, a bit is set for each side that borders dirt, a wall or an exit.
            if (hasDirtFacing(tpUp, IntVector2.down)) {
                dir |= TileDirection._u000;

            }
            if (hasDirtFacing(tpRight, IntVector2.left)) {
                dir |= TileDirection._0r00;

            }
            if (hasDirtFacing(tpDown, IntVector2.up)) {
                dir |= TileDirection._00d0;

            }
            if (hasDirtFacing(tpLeft, IntVector2.right)) {
                dir |= TileDirection._000l;

            }
            TileDirection newDir = dir;
            // A tile enclosed on all four sides gets the separate _urdlh variant rather than the
            // plain four-sided value.
            if (newDir == TileDirection._urdl) {
                newDir = TileDirection._urdlh;
            }
            if (tb.direction != newDir) {
                SetTile(v, TileId.Empty, newDir);
            }
        }
        else if (tb.tileType == TileId.Wall) {
            TileSet tpUp = GetTile(v + IntVector2.up);
            TileSet tpRight = GetTile(v + IntVector2.right);
            TileSet tpDown = GetTile(v + IntVector2.down);
            TileSet tpLeft = GetTile(v + IntVector2.left);

            TileDirection dir = TileDirection._0000;
            // Walls and slants set a bit for each side with a solid neighbour, so neighbouring
            // walls join up visually.
            if (HasSolidWallFacing(tpUp, IntVector2.down)) {
                dir |= TileDirection._u000;
            }
            if (HasSolidWallFacing(tpRight, IntVector2.left)) {
                dir |= TileDirection._0r00;
            }
            if (HasSolidWallFacing(tpDown, IntVector2.up)) {
                dir |= TileDirection._00d0;
            }
            if (HasSolidWallFacing(tpLeft, IntVector2.right)) {
                dir |= TileDirection._000l;
            }
            if (tb.direction != dir) {
                SetTile(v, TileId.Wall, dir);
            }
        }
        else if (tb.tileType == TileId.Slant) {
            TileSet tpUp = GetTile(v + IntVector2.up);
            TileSet tpRight = GetTile(v + IntVector2.right);
            TileSet tpDown = GetTile(v + IntVector2.down);
            TileSet tpLeft = GetTile(v + IntVector2.left);

            TileDirection dir = TileDirection._0000;
            if (HasSolidWallFacing(tpUp, IntVector2.down)) {
                dir |= TileDirection._u000;
            }
            if (HasSolidWallFacing(tpRight, IntVector2.left)) {
                dir |= TileDirection._0r00;
            }
            if (HasSolidWallFacing(tpDown, IntVector2.up)) {
                dir |= TileDirection._00d0;
            }
            if (HasSolidWallFacing(tpLeft, IntVector2.right)) {
                dir |= TileDirection._000l;
            }
            if (tb.direction != dir) {
                SetTile(v, TileId.Slant, dir);
            }
        }
        // Cleared on whatever static tile now fills the cell, which is the replacement if SetTile
        // just ran.
        _gridTiles[v.x, v.y].staticTile.refine = false;
    }
    /// <summary>
    /// Indestructible walls count on every side, while destructible ones never do. A slant counts
    /// only on the two sides its shape covers. direction points from the neighbour back to the tile
    /// being refined, so a slant above, checked with down, counts when shaped _0rd0 or _00dl.
    /// </summary>
    bool HasSolidWallFacing(TileSet tp, IntVector2 direction) {
        if (tp.staticTile as TileWall != null && tp.staticTile as TileWallDestructible == null) {
            return true;
        }

        if (tp.staticTile as TileSlant != null) {
            if (tp.staticTile.direction == TileDirection._0rd0) {
                if (direction == IntVector2.down) {
                    return true;
                }
                if (direction == IntVector2.right) {
                    return true;
                }
            }
            if (tp.staticTile.direction == TileDirection._ur00) {
                if (direction == IntVector2.up) {
                    return true;
                }
                if (direction == IntVector2.right) {
                    return true;
                }
            }
            if (tp.staticTile.direction == TileDirection._u00l) {
                if (direction == IntVector2.up) {
                    return true;
                }
                if (direction == IntVector2.left) {
                    return true;
                }

            }
            if (tp.staticTile.direction == TileDirection._00dl) {
                if (direction == IntVector2.down) {
                    return true;
                }
                if (direction == IntVector2.left) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Re-evaluates amoeba shapes in the clamped 3x3 block. It recurses through RefineAmoebaTile
    /// only when a new glop is created.
    /// </summary>
    public void RefineAmoebaTiles(IntVector2 v) {
        int minX = Mathf.Max(0, v.x - 1);
        int maxX = Mathf.Min(gridSizeX - 1, v.x + 1);
        int minY = Mathf.Max(0, v.y - 1);
        int maxY = Mathf.Min(gridSizeY - 1, v.y + 1);

        for (v.y = minY; v.y <= maxY; v.y++) {
            for (v.x = minX; v.x <= maxX; v.x++) {
                RefineAmoebaTile(v);
            }
        }
    }
    private void RefineAmoebaTile(IntVector2 v) {
        TileSet tileArray = _gridTiles[v.x, v.y];

        TileSet tpUp = GetTile(v + IntVector2.up);
        TileSet tpRight = GetTile(v + IntVector2.right);
        TileSet tpDown = GetTile(v + IntVector2.down);
        TileSet tpLeft = GetTile(v + IntVector2.left);

        TileDirection dir = TileDirection._0000;
        // A bit is set for each neighbour holding amoeba glop or an amoeba tile.
        if (HasAmoebaFacing(tpUp, IntVector2.down)) {
            dir |= TileDirection._u000;
        }
        if (HasAmoebaFacing(tpRight, IntVector2.left)) {
            dir |= TileDirection._0r00;
        }
        if (HasAmoebaFacing(tpDown, IntVector2.up)) {
            dir |= TileDirection._00d0;
        }
        if (HasAmoebaFacing(tpLeft, IntVector2.right)) {
            dir |= TileDirection._000l;
        }
        TileDirection newDir = dir;

        bool hasAmoebaDynamically = false;
        // Any amoeba in this cell takes the computed shape, and the cell is then not considered
        // for glop.
        for (int i = 0, n = tileArray.dynamicTiles.Count; i < n; ++i) {
            TileDynamic dynamicTile = tileArray.dynamicTiles[i];
            if (dynamicTile.tileType == TileId.Amoeba) {
                TileAmoeba tileAmoeba = dynamicTile.GetComponent<TileAmoeba>();
                if (tileAmoeba != null) {
                    hasAmoebaDynamically = true;
                    tileAmoeba.RefineTile(newDir);
                }
            }
            else if (dynamicTile.tileType == TileId.AmoebaBody) {
                TileAmoebaBody tileAmoebaBody = dynamicTile.GetComponent<TileAmoebaBody>();
                if (tileAmoebaBody != null) {
                    hasAmoebaDynamically = true;
                    tileAmoebaBody.RefineTile(newDir);
                }
            }
        } if (!hasAmoebaDynamically) {
            // An Empty cell with amoeba on all four sides is filled with glop, and its
            // neighbourhood is refined again. Each recursion turns one Empty cell into glop, so
            // the cascade stops once no enclosed empty cell remains.
            if (tileArray.staticTile.tileType == TileId.Empty) {
                if (dir == TileDirection._urdl) {
                    SetTile(v, TileId.AmoebaGlop, dir);
                    RefineAmoebaTiles(v);
                }
            }
        }
    }

    private bool HasAmoebaFacing(TileSet tp, IntVector2 direction) {
        bool result = false;
        if (tp.staticTile as TileAmoebaGlop != null) {
            result = true;
        }
        else {
            // Any amoeba among the dynamic tiles counts.
            for (int i = 0, n = tp.dynamicTiles.Count; i < n; ++i) {
                TileDynamic dynamicTile = tp.dynamicTiles[i];
                TileAmoeba tileAmoeba = dynamicTile.GetComponent<TileAmoeba>();
                TileAmoebaBody tileAmoebaBody = dynamicTile.GetComponent<TileAmoebaBody>();

                result = result || (tileAmoeba != null || tileAmoebaBody != null);
            }
        }
        return result;
    }

    /// <summary>
    /// Dirt, walls and exits count as solid edges for an Empty tile; every other static type does
    /// not.
    /// </summary>
    private bool hasDirtFacing(TileSet tp, IntVector2 dir) {
        if (tp.staticTile as TileEmpty != null) {
            return false;
        }
        if (tp.staticTile as TileDirt != null) {
            return true;
        }
        if (tp.staticTile as TileWall != null) {
            return true;
        }
        if (tp.staticTile as TileEnd != null) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Covers a square of side 2 × ((size − 1) / 2) + 1 around pos, so sizes 3 and 4 both give 3x3
    /// and size 1 a single cell. Walls, slants, exits and teleports survive unless the wall is
    /// destructible. The static tile and each explodable dynamic tile are queued through Kill.
    /// </summary>
    public void ExplodeTiles(IntVector2 pos, int size) {
        IntVector2 index = new IntVector2();
        int neg = (size - 1) / 2;
        for (index.y = pos.y - neg; index.y <= pos.y + neg; ++index.y) {
            for (index.x = pos.x - neg; index.x <= pos.x + neg; ++index.x) {
                if (ValidateTileCoords(index)) {
                    TileSet a = GetTile(index);
                    if ((a.staticTile as TileWall == null && a.staticTile as TileSlant == null && a.staticTile as TileEnd == null && a.staticTile as TileTeleport == null) || a.staticTile as TileWallDestructible != null) {
                        Kill(a.staticTile, null);
                        if (a.dynamicTiles != null) {
                            for (int i = 0, n = a.dynamicTiles.Count; i < n; ++i) {
                                TileDynamic t = a.dynamicTiles[i];
                                if (t.canExplode) {
                                    Kill(t, null);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the same square as ExplodeTiles but does not spare teleports. The static tile is
    /// killed, and a new tile is inserted only where the cell holds no dynamic tiles. One try
    /// covers the whole area, so the first exception ends the spawning.
    /// </summary>
    public void SpawnTiles(IntVector2 pos, int size, TileId tileType) {
        IntVector2 index = new IntVector2();
        int neg = (size - 1) / 2;
        try {
            for (index.y = pos.y - neg; index.y <= pos.y + neg; ++index.y) {
                for (index.x = pos.x - neg; index.x <= pos.x + neg; ++index.x) {
                    if (ValidateTileCoords(index)) {
                        TileSet a = GetTile(index);
                        if ((a.staticTile as TileWall == null && a.staticTile as TileSlant == null && a.staticTile as TileEnd == null) || a.staticTile as TileWallDestructible != null) {
                            Kill(a.staticTile, null);
                            if (a.dynamicTiles == null || a.dynamicTiles.Count == 0) {
                                TileBasic t = InsertTile(index, tileType);
                                t.TriggerAppearVFX();
                            }
                        }
                    }
                }
            }
        } catch {
        }
    }
    public TilePlayer GetPlayer() {
        return _characterTileScript;
    }

    // result
    public void IncrementScore(int delta) {
        // The product is truncated: a delta of 5 at multiplier 1.5 adds 7. The score never drops
        // below zero.
        Results_Score += (int)(delta * _scoreMultiplier);

        if (Results_Score < 0) {
            Results_Score = 0;
        }

        // Checked from the highest threshold down. With thresholds 100, 200 and 300, a score of
        // 250 earns 2 stars.
        if (Results_Score >= _level.scoreThreshold[2]) {
            Results_Stars = 3;
        } else
        if (Results_Score >= _level.scoreThreshold[1]) {
            Results_Stars = 2;
        } else
        if (Results_Score >= _level.scoreThreshold[0]) {
            Results_Stars = 1;
        } else {
            Results_Stars = 0;
        }
    }

    /// <summary>
    /// Switches the score multiplier between 2 and 1 and updates the HUD badge when a HUD is
    /// attached.
    /// </summary>
    public void Score2x(bool enable, float fDuration) {

        SetMultiplier(enable ? 2 : 1);
        

        if (myHud != null) {
            myHud.SetScore2x(enable);
        }
    }

    public void SetMultiplier(float multiplier) {
        _scoreMultiplier = multiplier;
    }

    public void IncrementToken(int delta) {
        Results_Tokens += delta;
    }

    // Result
    public void IncrementDiamonds(int delta) {
        // The door opens only on the step that reaches the goal. With a goal of 10, going from 9
        // to 10 opens it, and going from 10 to 11 does not open it again. A goal of 0 never
        // triggers here, because the exit starts open.
        Results_NumDiamonds += delta;

        if ((Results_NumDiamonds >= _level.diamondsToComplete) &&
            (Results_NumDiamonds - delta < _level.diamondsToComplete)) {
            SetTile(_endTileCoordinates, TileId.End);
            myHud.ShowDoorOpened();

           
            SoundManager.PlaySfx(DoorOpen);
        }
    }

    public bool CanEndLevel() {
        return Results_NumDiamonds >= _level.diamondsToComplete;
    }

    /// <summary>
    /// The first object tagged PopUp is hidden. When none exists the call fails, and the catch logs
    /// and moves on. The state change comes before ExitLevel, so a failure there cannot block
    /// completion.
    /// </summary>
    public void EndLevel() {

        try {   // hide the popup
            GameObject.FindGameObjectWithTag("PopUp").SetActive(false);
        } catch {
            Debug.Log("hud");
        }
      
        currentState = State.CompletedCooldown;
      
        try {
            _characterTileScript.ExitLevel();
        } catch {
            Debug.Log("chr");
        }


    }

    #region Level Records
    /// <summary>
    /// Keeps the best stars and score for this level and reports what changed. It then unlocks
    /// star-gated caves that the new total reaches.
    /// </summary>
    void SaveRecords() {


        Debug.Log("====================SaveRecords=======================");
        int starDiff = 0;

        Controller mainController = this.GetComponent<Controller>();
        string starsKey = mainController.GetLevelFlow().GetStarsKey(mainController.GetLevel());
        string scoreKey = mainController.GetLevelFlow().GetScoreKey(mainController.GetLevel());


        
        // Stars are only ever raised. starDiff counts the stars newly gained: a stored 1 and a
        // result of 3 give 2. A first clear counts every star as new.
        if (PlayerPrefs.HasKey(starsKey)) {
            if (PlayerPrefs.GetInt(starsKey) < Results_Stars) {
                starDiff = Results_Stars - PlayerPrefs.GetInt(starsKey);
                PlayerPrefs.SetInt(starsKey, Results_Stars);
            }
        } else {
            Results_FirstWin = true;
            starDiff = Results_Stars;
            PlayerPrefs.SetInt(starsKey, Results_Stars);
        }

        // The reported high score is the larger of the top threshold and the stored best. A
        // missing record counts as −1.
        Results_LastHighScore = _level.scoreThreshold[2];
        int highScore;
        if (PlayerPrefs.HasKey(scoreKey)) {
            highScore = PlayerPrefs.GetInt(scoreKey);
        } else {
            highScore = -1;
        }

        if (Results_LastHighScore < highScore) {

            Results_LastHighScore = highScore;
        }

        // The stored best is replaced only by a strictly higher score, and it is flushed at once.
        if (highScore < Results_Score) {

            PlayerPrefs.SetInt(scoreKey, Results_Score);
            PlayerPrefs.Save();
        }

        /* Update the list of completed levels */
        mainController.RefreshTotalStars();
        /* Check for new Cave Unlocks */
        int newTotalStars = mainController.StarsCollected;

        Debug.Log("==============WorldLevelNeedStarNumber================");
        // Runs for every qualifying cave on each save, and only when the stored WorldLevel is a
        // multiple of 20, including 0 when the key is absent.
        for (int i = 0, n = _worldInfo.caves.Length; i < n; ++i) {
            if (CaveInfo.IsStarUnlock(_worldInfo.caves[i].type) &&
                newTotalStars >= _worldInfo.caves[i].GetStarsRequired() &&
                    PlayerPrefs.GetInt("WorldLevel") % 20 == 0) {
                Debug.Log("================" + _worldInfo.caves[i].GetStarsRequired() + "===============");

                UIController.isGuoGuan = true;
                WorldsInfo.Unlock(_worldInfo.caves[i].name);

                // The cave is reported as newly unlocked only when this win crossed its
                // requirement. A requirement of 30 with a new total of 31 and starDiff 2 gives 29
                // before, so it counts.
                if ((newTotalStars - starDiff) < (_worldInfo.caves[i].GetStarsRequired())) {
                    Results_NewWorldUnlocked = _worldInfo.caves[i].displayName;
                }
            }
        }
        PlayerPrefs.Save();
  
    }
    void SaveGold() {
        PlayerPrefs.SetInt("gold", 4);      // SAVE GOLD
        PlayerPrefs.Save();
    }
    public int GetIntroGold() {
        int gold = 0;

        Controller mainController = this.GetComponent<Controller>();
        string scoreKey = mainController.GetLevelFlow().GetScoreKey(mainController.GetLevel());

        if (PlayerPrefs.HasKey(scoreKey)) {
        }
        return gold;
    }

    /// <summary>
    /// Best stored score for the current level, or 0 when none has been saved.
    /// </summary>
    public int GetIntroScore() {
        int score = 0;

        Controller mainController = this.GetComponent<Controller>();
        string scoreKey = mainController.GetLevelFlow().GetScoreKey(mainController.GetLevel());

        if (PlayerPrefs.HasKey(scoreKey)) {
            score = PlayerPrefs.GetInt(scoreKey);
        }
        return score;
    }

    /// <summary>
    /// Best stored star count for the current level, or 0 when none has been saved.
    /// </summary>
    public int GetIntroStars() {
        int stars = 0;

        Controller mainController = this.GetComponent<Controller>();
        string starsKey = mainController.GetLevelFlow().GetStarsKey(mainController.GetLevel());

        if (PlayerPrefs.HasKey(starsKey)) {
            stars = PlayerPrefs.GetInt(starsKey);
        }

        return stars;
    }
    #endregion

    /// <summary>
    /// True from the moment FinishCompletePrizes sets Completed, before the fade to black finishes.
    /// </summary>
    public bool WonLevel() {
        return (currentState == State.Completed);
    }

    /// <summary>
    /// The getters return exactly what the setters stored; only ResetHUD clears the d-pad value.
    /// </summary>
    public void SetGrabButtonState(bool grab) {
        _grabButtonPressed = grab;
    }
    public bool GetGrabButtonState() {
        return _grabButtonPressed;
    }

    public void SetDpadState(Vector2 dpad) {
        _dpadButtonPressed = dpad;
    }
    public Vector2 GetDpadState() {
        return _dpadButtonPressed;
    }

    public float GetTimeToCompleteLevel() {
        return _level.timeToComplete;
    }

    /// <summary>
    /// Both sides are truncated and the result floored at 0. With a limit of 120 and 45.7 elapsed,
    /// this gives 75; with −5.5 elapsed after added time, it gives 125.
    /// </summary>
    public int GetTimeLeft() {
        int time = (int)(_level.timeToComplete - (int)(_elapsedTime));
        time = Mathf.Max(0, time);
        return time;
    }
    public int GetDiamonds() {
        return Results_NumDiamonds;
    }
    public int GetDiamondsToComplete() {
        return _level.diamondsToComplete;
    }
    public int GetScore() {
        return Results_Score;
    }
    public int GetHighScore() {
        return Results_LastHighScore;
    }
    public int GetTokens() {
        return Results_Tokens;
    }
    public int GetStars() {
        return Results_Stars;
    }
    public bool IsFirstWin() {
        return Results_FirstWin;
    }
    public string NewWorldUnlocked() {
        return Results_NewWorldUnlocked;
    }

    

    public void ReportPlayerKilled(TileBasic killer) {
        if ((int)(_elapsedTime) < _level.timeToComplete) {

            bool isBoulder = false;
            if (killer.tileType == TileId.Boulder || killer.tileType == TileId.BoulderUnpushable) {
                isBoulder = true;
            }

            int enemyId = 0;
            if (killer.tileType == TileId.Bat) {
                enemyId = 1;
            } else if (killer.tileType == TileId.ButterFly) {
                enemyId = 2;
            } else if (killer.tileType == TileId.FireFly) {
                enemyId = 3;
            } else if (killer.tileType == TileId.Ghost) {
                enemyId = 4;
            } else if (killer.tileType == TileId.JadeDragon) {
                enemyId = 5;
            } else  if (killer.tileType == TileId.JadeDragonBody) {
                enemyId = 6;
            } else if (killer.tileType == TileId.Miasma) {
                enemyId = 7;
            } else if (killer.tileType == TileId.OniDemon) {
                enemyId = 8;
            } else if (killer.tileType == TileId.OniDemonVertical) {
                enemyId = 9;
            } else if (killer.tileType == TileId.Sumo) {
                enemyId = _timeScoreValue;
            }


        }
    }

    private bool _resetGraceCounter = false;
    /// <summary>
    /// Takes 20 seconds off the elapsed count, so a player who ran out at 120 of 120 gets 20 s
    /// back. The reset flag is consumed when the continue countdown ends.
    /// </summary>
    public void RespawnPlayer(bool resetCounter) {
        _resetGraceCounter = resetCounter;
        _elapsedTime -= 20f;
        myHud.ResetClockAnimation();
        myHud.HideMessage();
        Debug.Log("===========control==the====rebron==time============");
    }

    /// <summary>
    /// Plays a pooled explosion at the player, and sets the immunity particles' lifetime to the
    /// grace time left so the effect fades as protection ends. It then clears the 3x3 area around
    /// the player, shakes the camera and plays the blast sound.
    /// </summary>
    private void DivineProtection() {
        GameObject wkObj = ObjectPool.Instance.GetObjectForType("Dynamite_Explosion", false);
        wkObj.transform.position = PlayerCharacter.transform.position;
        VFXUtils.PlayFVX(wkObj);
        GetInstance().PlayerCharacter.ptImmuneCountdown.gameObject.SetActive(true);
        GetInstance().PlayerCharacter.ptImmuneCountdown.Stop();
        GetInstance().PlayerCharacter.ptImmuneCountdown.startLifetime = _graceTimeLeft;
        GetInstance().PlayerCharacter.ptImmuneCountdown.Play();
        ExplodeTiles(PlayerCharacter.tileGridPosition, 3);

        mainCamera.GetComponent<CameraController>().ExecuteCameraShake();
        SoundManager.PlaySfx("DE_Default/SFX/DY_Explode");
    }

    public enum RespawnCondition { OUTOFTIME, KILLED }

    private static GameController _instance;

    /// <summary>
    /// Returns the instance kept by Awake; it is null before any controller has woken.
    /// </summary>
    public static GameController GetInstance() {
        return _instance;
    }

    /// <summary>
    /// Pairs a tile with the Time.time at which ResolveKills may remove it.
    /// </summary>
    private struct KillObj {
        public float killTime;
        public TileBasic tile;
    }




    /// <summary>
    /// Missing keys fall back to slide controls, the d-pad on the right and the virtual controls
    /// visible.
    /// </summary>
    private void LoadControlsConfiguration()
    {
        _controls = (ControlsConfiguration)PlayerPrefs.GetInt("controls", (int)ControlsConfiguration.SLIDE);
        _dpadOnLeft = (PlayerPrefs.GetInt("dpadOnLeft", 0) == 1);
        _bVirtualControlVisible = (PlayerPrefs.GetInt("virtCtrlVis", 1) == 1);

        _mConfigLoaded = true;


    }
    /// <summary>
    /// Writes all three keys but does not flush them; the writes persist on the next
    /// PlayerPrefs.Save, such as on quit, on pause or in SaveRecords.
    /// </summary>
    private void SaveControlsConfiguration()
    {

        PlayerPrefs.SetInt("controls", (int)_controls);
        PlayerPrefs.SetInt("dpadOnLeft", (_dpadOnLeft ? 1 : 0));
        PlayerPrefs.SetInt("virtCtrlVis", (_bVirtualControlVisible ? 1 : 0));
        _mConfigLoaded = true;
    }
    /// <summary>
    /// Flushes pending preference writes, including control settings that were only set.
    /// </summary>
    private void OnApplicationQuit()
    {
        PlayerPrefs.Save();
    }
    private void OnApplicationPause()
    {
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Protected, so code outside the class hierarchy cannot create the controller with new.
    /// </summary>
    protected GameController() { }
    private void GetLevelBounds(ref Vector2 worldMin, ref Vector2 worldMax)
    {
        // Cell (x, y) sits at world (x, y), as TileTypes.CreateTile places it.
        worldMin = Vector2.zero;
        // A 40 by 22 grid gives bounds from (0, 0) to (39, 21).
        worldMax = new Vector2(gridSizeX - 1, gridSizeY - 1);
    }
}
