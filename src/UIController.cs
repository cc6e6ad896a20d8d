using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps one current screen under the UI root, a history for MoveBackward, and the overlays
/// (popup, hint, MTX busy panel, intro, tutorial dialogs, loaded screens) on top of it.
/// </summary>
public class UIController : MonoBehaviour
{
	public static bool isFirstVip;
	public static bool isGuoGuan;

	public enum State
	{
		InMenu,
		InLevelSelect,
		InLoadingGame,
		InGame,
		InPause,
		InEditor
	}

	public GameObject UIRootObject;
	public Fisheye Fisheye;
	public CameraController CameraController;
	public UIBackground Background;

	static UIController _instance = null;

	private GameObject _screen;
	private string _screenName;
	private List<string> _history = new List<string>();
	private GameObject _hud;
	private GameObject _popup;
	private GameObject _hint;
	private GameObject _mtx;
	private GameObject _intro;
	private GameObject _tutorial;
	private GameObject _loadScreen;
	private Action _onDismissTutorial;

	public static UIController GetInstance()
	{
		return _instance;
	}

	public GameObject CurrentScreen { get { return _screen; } }

	protected void Awake()
	{
		_instance = this;
	}

	void Start()
	{
		StartCoroutine(PollInput());
		MoveForward("title");
	}

	// Back and the other buttons are read after every behaviour's Update of the frame.
	IEnumerator PollInput()
	{
		while (true) {
			yield return null;
			InputCtrl.Poll();
		}
	}

	public static void FlipWidget(UIWidget widget, bool flip)
	{
		Vector3 scale = widget.transform.localScale;
		scale.x = flip ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
		widget.transform.localScale = scale;
	}

	public bool InGame()
	{
		return _screenName == "game" || _screenName == "freefloat";
	}

	public bool InEditor()
	{
		return false;
	}

	public bool InPause()
	{
		return _hud != null && !InGame();
	}

	public State GetCurrentScreenState()
	{
		if (InGame()) {
			return _intro != null ? State.InLoadingGame : State.InGame;
		}
		if (InPause()) {
			return State.InPause;
		}
		return _screenName == "level" ? State.InLevelSelect : State.InMenu;
	}

	public void SwitchBackgroundForWorld(string world)
	{
		if (Background != null) {
			Background.WorldName = world;
		}
		StartCoroutine(LoadTiles(world, Controller.GetInstance().GetLevelFlow()));
	}

	// A load left running by a cave chosen before ends first: both would fill the same tile set.
	IEnumerator LoadTiles(string world, LevelFlow caves)
	{
		while (TileTypes.asyncLoadInProgress) {
			yield return null;
		}
		TileTypes.LoadCommonTileAssets(world, caves);
		// Started after the common load, it resumes after it in a frame and raises the flag again
		// before a level waiting for the load can go on without decorations.
		StartCoroutine(LoadDecorations());
	}

	IEnumerator LoadDecorations()
	{
		while (TileTypes.asyncLoadInProgress) {
			yield return null;
		}
		TileTypes.LoadTileDecorationAssets();
	}

	public void MoveForward(string whereTo)
	{
		if (string.IsNullOrEmpty(whereTo)) {
			whereTo = "worlds";
		}
		if (!ShowScreen(whereTo)) {
			return;
		}
		if (_history.Count == 0 || _history[_history.Count - 1] != whereTo) {
			_history.Add(whereTo);
		}
	}

	public void MoveBackward()
	{
		if (_history.Count < 2) {
			return;
		}
		_history.RemoveAt(_history.Count - 1);
		ShowScreen(_history[_history.Count - 1]);
	}

	private bool ShowScreen(string name)
	{
		GameObject view = Resources.Load("UI/Screens/" + name, typeof(GameObject)) as GameObject;
		if (view == null) {
			Debug.LogWarning("No screen named " + name);
			return false;
		}
		// The game screen is the level's HUD: it is kept, hidden, while a menu is open over the level.
		if (_screen != null && _screen == _hud) {
			_hud.SetActive(false);
		} else if (_screen != null) {
			Destroy(_screen);
		}
		if (name == "worlds" || name == "level" || name == "title") {
			LeaveLevel();
		}
		if (name == "game" && _hud != null) {
			_screen = _hud;
			_screen.SetActive(true);
		} else {
			_screen = NGUITools.AddChild(UIRootObject, view);
			_screen.name = name;
		}
		if (name == "game") {
			_hud = _screen;
		}
		_screenName = name;
		ScreenBase screen = _screen.GetComponent<ScreenBase>();
		// A screen that is not a ScreenBase opts out of network errors.
		Rest.ErrorCallback = screen != null ? new Action<string, Action>(screen.OnNetworkError) : delegate(string reason, Action retry) { };
		return true;
	}

	private void LeaveLevel()
	{
		if (_hud == null) {
			return;
		}
		UnloadIntroOverlay();
		_hud = null;
		GameController gameController = GameController.GetInstance();
		gameController.DestroyHUD();
		gameController.enabled = false;
		Time.timeScale = 1f;
		// The menus that led to the level stay, so Back still leads out of the level select.
		int level = _history.IndexOf("game");
		if (level >= 0) {
			_history.RemoveRange(level, _history.Count - level);
		}
	}

	public void FadeToBlack(Action callback)
	{
		StartCoroutine(Fade(callback));
	}

	// A black sheet over everything turns opaque in half a second, then the callback runs.
	IEnumerator Fade(Action callback)
	{
		GameObject fader = LoadOverlay("UI/Overlays/Fader");
		UIWidget sheet = fader.GetComponent<UIWidget>();
		for (float t = 0f; t < 0.5f; t += Time.unscaledDeltaTime) {
			sheet.alpha = t / 0.5f;
			yield return null;
		}
		Destroy(fader);
		callback();
	}

	public void FinishLevel()
	{
		Umeng.GA.FinishLevel("level" + scVars.gameLevel);
		MoveForward("results");
	}

	public void ResetControllerConfig(GameController.ControlsConfiguration controls, bool dpadOnLeft)
	{
		if (_hud != null) {
			_hud.GetComponent<ScreenHUD>().ResetControllerConfig(controls, dpadOnLeft);
		}
	}

	public void ResetTutorial()
	{
		UnloadTutorial();
	}

	public void LoadIntroOverlay()
	{
		UnloadIntroOverlay();
		_intro = LoadOverlay("UI/Overlays/IntroOverlay");
		GameController gameController = Controller.GetInstance().GetGameController();
		_intro.GetComponent<ScreenIntroOverlay>().Init(gameController.GetLevel(), this, gameController.GetIntroStars(), gameController.GetIntroScore());
	}

	public void UnloadIntroOverlay()
	{
		if (_intro == null) {
			return;
		}
		Destroy(_intro);
		_intro = null;
		Controller.GetInstance().ResumeTime();
		// Play starts once the camera reaches the miner.
		CameraController.PanTo(PanTarget.Player);
	}

	public void LoadTutorial(string name, Action onDismiss)
	{
		UnloadTutorial();
		_tutorial = LoadOverlay("UI/Tutorials/" + name);
		_onDismissTutorial = onDismiss;
	}

	// Called by the tutorial dialog's button.
	public void DismissTutorial()
	{
		Action callback = _onDismissTutorial;
		UnloadTutorial();
		if (callback != null) {
			callback();
		}
	}

	private void UnloadTutorial()
	{
		if (_tutorial != null) {
			Destroy(_tutorial);
		}
		_tutorial = null;
		_onDismissTutorial = null;
	}

	public void LoadPopup(string title, string message, string yes, string no, GenPop.GenPopCallback callback, bool localize)
	{
		UnloadPopup();
		_popup = LoadOverlay("UI/Popups/GenPop");
		GenPop popup = _popup.GetComponent<GenPop>();
		popup.SetPopup(title, message, yes, no, localize);
		popup.SetCallback(callback);
	}

	public void UnloadPopup()
	{
		if (_popup != null) {
			Destroy(_popup);
		}
		_popup = null;
	}

	public void LoadHint()
	{
		UnloadHint();
		_hint = LoadOverlay("UI/Popups/HintPop");
	}

	public void UnloadHint()
	{
		if (_hint != null) {
			Destroy(_hint);
		}
		_hint = null;
	}

	public void LoadMTX()
	{
		if (_mtx == null) {
			_mtx = LoadOverlay("UI/Popups/MTX");
		}
	}

	public void UnloadMTX()
	{
		if (_mtx != null) {
			Destroy(_mtx);
		}
		_mtx = null;
	}

	public void MyLoadScreen(string name)
	{
		if (_loadScreen != null) {
			Destroy(_loadScreen);
		}
		_loadScreen = LoadOverlay("UI/Popups/" + name);
	}

	private GameObject LoadOverlay(string path)
	{
		GameObject view = Resources.Load(path, typeof(GameObject)) as GameObject;
		GameObject overlay = NGUITools.AddChild(UIRootObject, view);
		overlay.name = view.name;
		return overlay;
	}

	public Fisheye GetFisheye()
	{
		return Fisheye;
	}

	public CameraController GetCameraController()
	{
		return CameraController;
	}
}
