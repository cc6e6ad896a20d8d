using UnityEngine;
using System.Xml.Serialization;


/// <summary>
/// Singleton kept alive by Awake; GetInstance returns null until some instance has run Awake.
/// </summary>
public class Controller : MonoBehaviour {
	private static Controller _instance;
	private const int EditorMapExpansion = 16;
	
	protected Controller () {

	}

	public static Controller GetInstance(){
		return _instance;
	}
	
	protected void Awake() {
		// There can be only one
		if ((_instance != null) && (_instance != this)) {
			// Destroy only takes effect at frame end, so the duplicate returns at once and the
			// first instance keeps the reference.
			Destroy(gameObject);
			return;
		}

		// Store a reference to us
		_instance = this;
	}

	public string Version = "v0.0.0";

	// Game objects
	private GameController GameRef;
	private Level LevelRef;
	private LevelFlow LevelFlowRef;
	private UIController PresentationController;

	// Game state
	private int _currentLevel;
	private string _currentCave;
	private string _currentWorld;

	// Stats
	private int _starsCollected;
	private int _goldsCollected;
	/// <summary>
	/// -1 marks the total as not yet computed, so StarsAvailable computes it on first read even
	/// before Start has run.
	/// </summary>
	private int _starsAvailable=-1;

	public int StarsCollected	{ get { return _starsCollected; } }
	public int GoldsCollected	{ get { return _goldsCollected; } }
	public int StarsAvailable	{
		get {
			if (_starsAvailable == -1) {
				RefreshTotalStars ();
			}
			return _starsAvailable;
		}
	}

	public void Start() {
		// Records that this Version string has been run, as a PlayerPrefs key set to 1.
		PlayerPrefs.SetInt (Version, 1);
		GameRef = gameObject.GetComponent<GameController>();
		// Gameplay stays disabled until something else enables it, so nothing plays on the menus.
		GameRef.enabled = false;

		PresentationController = gameObject.GetComponent<UIController>();
		RefreshTotalStars ();
	}

	public bool InGame() {
		return PresentationController.InGame();
	}
	
	public bool InEditor() {
		return PresentationController.InEditor();
	}
	
	//----------
	// Get game controller which has everything important to the level play in it
	public GameController GetGameController() {
		return GameRef;
	}

	public LevelFlow GetLevelFlow() {
		return LevelFlowRef;
	}
	
	public void SetLevelFlow(string cave, string world) {
		_currentCave = cave;
		_currentWorld = world;
		LevelFlowRef = LevelFlow.Load (_currentCave);
		PresentationController.SwitchBackgroundForWorld (world);
		// -1 means no level selected yet in the new cave; IsLastLevel is false then unless the
		// cave has zero levels.
		SetLevel(-1);
	}

	public string GetLevelTutorial() {
		return LevelRef.tutorial;
	}

	public string GetLevelTutorialOverlay() {
		return LevelRef.tutorialOverlay;
	}

	public bool IsLastLevel() {
		return _currentLevel == LevelFlowRef.GetNumLevels () - 1;
	}
	
	// Select a level (but do not load)
	public void SetLevel(int inLevel) {
		_currentLevel = inLevel;
	}
	
	public int GetLevel() {
		return _currentLevel;
	}
	
	public string GetCave() {
		return _currentCave;
	}

	public string GetWorld() {
		return _currentWorld;
	}

	public string GetLevelName() {
		return LevelRef.name;
	}
	
	// Select the slot after the last level and create a blank level for it
	public void CreateNewBlankLevel() {
		// The index equals the level count, so it is one past the last existing level, e.g. 5
		// levels gives slot 5.
		SetLevel(LevelFlowRef.GetNumLevels ());
		NewLevel ();
	}

	// Start a new level and create a level off the bat that reflects changes (for instant edit updates)
	public Level NewLevel() {
		LevelRef = new Level ();
		
		GameRef.ResetLevel(LevelRef, 0);
		
		return LevelRef;
	}
	
	// Load level by name
	public Level LoadLevel(string MapName) {
		Level loadedLevel = Level.Load (MapName);
		if (loadedLevel == null) {
			return null;
		}

		LevelRef = loadedLevel;

		// Editor loads get 16 extra units of map space to build into; play loads get none.
		int expansion = 0;
		if(PresentationController.InEditor())
		{
			expansion = EditorMapExpansion;
		}
		
		GameRef.ResetLevel(LevelRef, expansion);

		return LevelRef;
	}

	// Overload for our appropriate numbered level
	public void LoadLevel (int level) {
		string levelName = GetLevelFlow().GetLevelName(level);
		// A missing level file makes the overload return null and leaves the previous LevelRef in
		// place.
		LoadLevel (levelName);
	}

	public void RestartLevel(){
		GameRef.ResetLevel (LevelRef, 0);
		GameRef.currentState = GameController.State.Playing;
		UIController.GetInstance ().ResetTutorial ();
		// Time stays frozen until the intro overlay is dismissed and something calls ResumeTime.
		Time.timeScale = 0f;
		UIController.GetInstance ().LoadIntroOverlay ();
	}

	public void RespawnInLevel(){
		GetGameController ().RespawnPlayer (true);
		// Cooldown state rather than Playing gives a short grace period after respawning.
		this.GameRef.currentState = GameController.State.ContinueCooldown;
	}

	public void LoadCurrentLevel() {
		LoadLevel (_currentLevel);
	}

	public void PauseTime() {
		Time.timeScale = 0.0f;
	}
	
	public void ResumeTime() {
		Time.timeScale = 1.0f;
	}

	public void SetGrab(bool grab) {
		GameRef.SetGrabButtonState(grab);
	}

	public void SetDPad(Vector2 direction, bool pressed) {
		if (pressed) {
			GameRef.SetDpadState(direction);
		} else {
			// A release clears the direction entirely rather than subtracting only the released
			// one.
			GameRef.SetDpadState(Vector2.zero);
		}
	}
	
	// Total up all stars (in all caves/worlds)
	public void RefreshTotalStars() {
		WorldsInfo worlds = WorldsInfo.Load();

		_starsCollected = 0;
		_starsAvailable = 0;
		_goldsCollected = 0;

		// Loop through all caves
		for( int caveLoop = 0; caveLoop < worlds.caves.Length; caveLoop++ ) {
			CaveInfo cave = worlds.caves[caveLoop];
			
			// Skip dev info
			if( CaveInfo.IsDevOnly(cave.type) ){
				continue;
			}
			
			LevelFlow flow = LevelFlow.Load(cave.name);

			// Each level has 3 stars available
			_starsAvailable += flow.GetNumLevels() * 3;
			
			// Loop through all levels
			for( int levelLoop = 0; levelLoop < flow.GetNumLevels(); levelLoop++ ) {
				_starsCollected += flow.GetNumStars(levelLoop);
			}
		}
	}
}
