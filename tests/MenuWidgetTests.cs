/*
 * Tests menu screens, popups, buttons and assorted widgets, each after a fresh game start. Screens
 * are driven through Harness commands and read through Get, which looks an object up by path.
 * Other widgets are built by hand with Child, which adds a sprite beside each widget. MenuReceiver
 * sits on a hand-built panel and records the action messages its child buttons send, so one test
 * can check which message each button kind sends. Debug.Logged is hooked where a test needs to see
 * that no error, or a given message, was logged.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The button test expects taps on its child buttons to reach these methods, each adding the
/// method's name and the sender's name to Got.
/// </summary>
public class MenuReceiver : MonoBehaviour
{
	public List<string> Got = new List<string>();

	void ActionBack(GameObject go) { Got.Add("ActionBack " + go.name); }
	void ActionBack11(GameObject go) { Got.Add("ActionBack11 " + go.name); }
	void ActionBack2(GameObject go) { Got.Add("ActionBack2 " + go.name); }
	void ActionX(GameObject go) { Got.Add("ActionX " + go.name); }
	void Fire(GameObject go) { Got.Add("Fire " + go.name); }
}

public class MenuWidgetTests
{
	static T Get<T>(string path) where T : Component
	{
		return Program.Find(path).GetComponent<T>();
	}

	/// <summary>
	/// Every widget except a UISprite itself gets a UISprite added first, so widgets that change
	/// their sprite find one.
	/// </summary>
	static T Child<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		if (typeof(T) != typeof(UISprite)) {
			go.AddComponent<UISprite>();
		}
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Gives null when no button in the grid offers the language.
	/// </summary>
	static LanguageButton Language(string language)
	{
		foreach (LanguageButton button in Program.Find("language/Grid").GetComponentsInChildren<LanguageButton>()) {
			if (button.GetLanguage() == language) return button;
		}
		return null;
	}

	[Fact]
	public void LanguageChecksTheChosenOneKeepsItAndRelabels()
	{
		Harness.StartGame();
		// an unavailable language falls back to Chinese
		Assert.Equal("Chinese", ScreenLanguage.ValidateLanguage("Japanese"));
		Localization.language = "English";
		Harness.Run("screen language");
		// Nine language buttons are built, none of them for Japanese.
		Assert.Equal(9, Program.Find("language/Grid").transform.childCount);
		Assert.Null(Language("Japanese"));
		Assert.True(Language("English").Checkmark.enabled);
		Assert.False(Language("Chinese").Checkmark.enabled);
		Assert.Equal("РУССКИЙ", Language("Russian").Label.text);
		Assert.Equal("Language", Get<UILabel>("language/Title").text);

		// The button reached by this path is Chinese's, as the checks that follow show.
		Harness.Run("tap language/Grid/Language Button(Clone)#5");
		Assert.True(Language("Chinese").Checkmark.enabled);
		Assert.Equal("btn_level_gold", Language("Chinese").GetComponent<UISprite>().spriteName);
		Assert.False(Language("English").Checkmark.enabled);
		// The choice is saved at once and the title is relabelled in Chinese.
		Assert.Equal("Chinese", PlayerPrefs.GetString("Language"));
		Assert.Equal("语言", Get<UILabel>("language/Title").text);
		Harness.Run("key Back");
		Assert.Equal("worlds", UIController.GetInstance().CurrentScreen.name);
	}

	[Fact]
	public void ControlsAreKeptAndATutorialStepIsRolledBack()
	{
		Harness.StartGame();
		Localization.language = "English";
		GameController game = GameController.GetInstance();
		Harness.Run("screen controls");
		Assert.True(Get<ButtonCheck>("controls/Slide").Checkmark.enabled);
		Assert.False(Get<ButtonCheck>("controls/DPad").Checkmark.enabled);

		Harness.Run("tap controls/DPad", "tap controls/Flip", "tap controls/Hide");
		Assert.True(Get<ButtonCheck>("controls/DPad").Checkmark.enabled);
		Assert.Equal("Hold the arrows of the pad to move the miner.", Get<UILabel>("controls/Info").text);
		Assert.Equal("Show Controls", Get<UILabel>("controls/Hide/Label").text);
		Assert.Equal("左手操作", Get<UILabel>("controls/Flip/Label").text);
		Assert.NotNull(GameObject.Find("/UI Root/controls/PadLeft"));
		Assert.Null(GameObject.Find("/UI Root/controls/PadRight"));
		// After DPad, Flip and Hide the saved values are controls 0, dpadOnLeft 1 and virtCtrlVis
		// 0.
		Assert.Equal(new[] { 0, 1, 0 }, new[] { PlayerPrefs.GetInt("controls"), PlayerPrefs.GetInt("dpadOnLeft"), PlayerPrefs.GetInt("virtCtrlVis") });
		Harness.Run("tap controls/Back");
		Assert.Equal("worlds", UIController.GetInstance().CurrentScreen.name);

		// With the teach step set, the taps on Slide and Flip are undone on Back: the controls
		// stay DPad on the left, the step flag is cleared and two level-select teach flags are
		// set.
		ScreenResults.isTeachStep = true;
		Harness.Run("screen controls", "tap controls/Slide", "tap controls/Flip", "key Back");
		Assert.Equal(GameController.ControlsConfiguration.DPAD, game.Controls);
		Assert.True(game.DPadOnLeft);
		Assert.False(ScreenResults.isTeachStep);
		Assert.True(ScreenLevelSelect.isTeachThree && ScreenLevelSelect.isTeachFour);
		// These flags are static, so they are cleared to keep later tests from starting inside a
		// tutorial.
		ScreenLevelSelect.isTeachThree = ScreenLevelSelect.isTeachFour = false;

		// over a level the HUD follows; no side flip in pause
		Harness.Run("tap worlds/Caves/Cave1", "frames 2", "tap level/Levels/Level1", "frames 30", "key Back", "frames 30");
		// The test has entered a level and pressed Back into pause, where the pad is hidden.
		Dpad pad = Get<ScreenHUD>("game").DpadControl;
		Assert.False(pad.gameObject.activeSelf);
		Harness.Run("screen controls");
		// Inside a level the controls screen offers no side flip.
		Assert.Null(GameObject.Find("/UI Root/controls/Flip"));
		Harness.Run("tap controls/Hide", "key Back");
		// Hide shows the pad again, on the left side, so its x is negative.
		Assert.True(pad.gameObject.activeSelf && pad.transform.localPosition.x < 0);
		Assert.Equal("game", UIController.GetInstance().CurrentScreen.name);
	}

	[Fact]
	public void CreditsScrollUpPauseWhileDraggedAndLeaveAtTheirEnd()
	{
		Harness.StartGame();
		Harness.Run("screen credits");
		UILabel text = Get<UILabel>("credits/Text");
		Assert.StartsWith("MINER", text.text);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, Get<UILabel>("credits/UserID").text);
		Assert.Equal("v0.0.0 FREE (ANDROID)", Get<UILabel>("credits/Version").text);
		float y = text.transform.localPosition.y;
		// The credits text starts just below the screen, between -360 and -355.
		Assert.InRange(y, -360f, -355f);
		Harness.Run("frames 30");
		// Thirty frames move the text up about 40 units.
		Assert.InRange(text.transform.localPosition.y - y, 39f, 41f);

		y = text.transform.localPosition.y;
		Harness.Run("drag credits 0 100", "frames 25");
		// While dragged, the text moves by the drag's 100 units and does not scroll on its own.
		Assert.Equal(y + 100f, text.transform.localPosition.y, 2);
		Harness.Run("frames 10");
		// Ten frames after the drag, scrolling has resumed.
		Assert.True(text.transform.localPosition.y > y + 101f);
		// Nine hundred frames reach the end of the credits, which returns to the worlds screen.
		Harness.Run("frames 900");
		Assert.Equal("worlds", UIController.GetInstance().CurrentScreen.name);
	}

	[Fact]
	public void PopupAnswersOnceAndBackIsNoOrTheLoneYes()
	{
		Harness.StartGame();
		Localization.language = "English";
		UIController ui = UIController.GetInstance();
		List<bool> answers = new List<bool>();
		// The last argument true localizes the texts; Back on a popup with a No answers false and
		// closes it.
		ui.LoadPopup("STR_PREMIUM_CURRENCY", "STR_GAME_BUYGOLD", "STR_OK", "STR_NO", answers.Add, true);
		string shown = Harness.Run("frames 1", "show");
		Assert.Contains("GenPop/Title: Gold\n", shown);
		Assert.Contains("GenPop/Yes/Label: OK\nGenPop/No/Label: No\n", shown);
		Harness.Run("key Back");
		Assert.Equal(new[] { false }, answers);
		Assert.Null(GameObject.Find("/UI Root/GenPop"));

		ui.LoadPopup("STR_OK", "Gone", "Fine", null, answers.Add, false);
		Harness.Run("frames 1");
		// With the last argument false the title is shown as given, without localization.
		Assert.Equal("STR_OK", Get<UILabel>("GenPop/Title").text);
		Assert.Null(GameObject.Find("/UI Root/GenPop/No"));
		Harness.Run("key Back");
		// With no second button, Back answers the lone Yes with true.
		Assert.Equal(new[] { false, true }, answers);

		// a tap on a disabled button answers nothing; a second tap no more
		ui.LoadPopup("a", "b", "c", "d", answers.Add, false);
		Harness.Run("frames 1");
		Get<ButtonPopup>("GenPop/Yes").enabled = false;
		GameObject no = Program.Find("GenPop/No");
		UICamera.Tap(Program.Find("GenPop/Yes"));
		UICamera.Tap(no);
		UICamera.Tap(no);
		// The disabled Yes adds nothing, the first tap on No adds false, and the second tap on No
		// adds nothing more.
		Assert.Equal(new[] { false, true, false }, answers);

		GameObject box = new GameObject("New");
		GameObject pop = new GameObject("Pop");
		pop.transform.parent = box.transform;
		pop.SetActive(false);
		// The popup child starts inactive and is handed to the widget.
		box.AddComponent<GenPopupNew>().GenPopup = pop;
		List<string> logs = new List<string>();
		Debug.Logged += logs.Add;
		Harness.Run("frames 25");
		Assert.True(pop.activeSelf);
		Harness.Run("frames 10");
		Debug.Logged -= logs.Add;
		Assert.False(pop.activeSelf);
		// After 25 frames the popup shows and ten frames later it hides again, asking for a screen
		// named stamina, which does not exist, so the current screen stays worlds.
		Assert.Contains(logs, l => l.Contains("No screen named stamina"));
		Assert.Equal("worlds", ui.CurrentScreen.name);
	}

	[Fact]
	public void ButtonsShowPressAndSendTheirFunctionWithASound()
	{
		Harness.StartGame();
		GameObject panel = new GameObject("Panel");
		MenuReceiver got = panel.AddComponent<MenuReceiver>();
		ButtonBack back = Child<ButtonBack>(panel, "Back");
		GenericButton generic = Child<GenericButton>(panel, "Generic");
		generic.FunctionName = "Fire";
		GoldButton gold = Child<GoldButton>(panel, "Gold");
		// The same object fills both fields.
		gold.gold1Btn = gold.prop1Btn = new GameObject("g");
		gold.OverrideIcon("icon_gold");
		// Tapped in this order, they send ActionBack, ActionBack11, ActionBack2, ActionX and the
		// generic button's FunctionName, as Got shows.
		Component[] buttons = { back, Child<GenPopup>(panel, "X"), Child<GenPopup1>(panel, "X1"), Child<InfiniteStrength>(panel, "Inf"), generic };
		// One frame so the new widgets run their start before being checked.
		Host.Frame();

		Assert.Equal("icon_gold", gold.GetComponent<UISprite>().spriteName);
		gold.OverrideIcon("icon_more");
		Assert.Equal("icon_more", gold.GetComponent<UISprite>().spriteName);
		UICamera.Press(back.gameObject, true);
		// Pressing swaps in the sprite with the press suffix, and releasing restores the plain
		// one.
		Assert.Equal("btn_back_press", back.GetComponent<UISprite>().spriteName);
		UICamera.Press(back.gameObject, false);
		Assert.Equal("btn_back", back.GetComponent<UISprite>().spriteName);
		foreach (Component button in buttons) {
			UICamera.Tap(button.gameObject);
		}
		Assert.Equal(new[] { "ActionBack Back", "ActionBack11 X", "ActionBack2 X1", "ActionX Inf", "Fire Generic" }, got.Got);
		// After all the taps, the last sound played is the cancel effect.
		Assert.Equal("UI/SFX/Cancel", SoundManager.lastSfx);
		back.enabled = false;
		UICamera.Tap(back.gameObject);
		// A disabled back button sends nothing, so the count stays at five.
		Assert.Equal(5, got.Got.Count);
	}

	[Fact]
	public void WidgetsRunOnTheEngineAsTheirCodeSays()
	{
		Harness.StartGame();
		List<string> logs = new List<string>();
		// Collected so the end of the test can check that no error was logged.
		Debug.Logged += logs.Add;
		GameObject root = new GameObject("Widgets");
		JoystickNav nav = Child<JoystickNav>(root, "Nav");
		nav.Hilite = new GameObject("Hilite");
		nav.Activate();
		Assert.True(nav.IsSelected() && nav.Hilite.activeSelf);
		nav.Deactivate();
		Assert.False(nav.IsSelected() || nav.Hilite.activeSelf);

		Dpad pad = Child<Dpad>(root, "Pad");
		pad.Up = Child<ButtonDpad>(root, "Up");
		pad.Down = Child<ButtonDpad>(root, "Down");
		pad.Left = Child<ButtonDpad>(root, "Left");
		pad.Right = Child<ButtonDpad>(root, "Right");
		UICamera.Press(pad.Left.gameObject, true);
		UICamera.Press(pad.Up.gameObject, true);
		// With Left and Up both held, the pad reports up, and the game controller reads the same
		// state.
		Assert.Equal(Vector2.up, pad.ProcessUpdate());
		Assert.Equal(Vector2.up, GameController.GetInstance().GetDpadState());
		pad.Reset();
		Assert.Equal(Vector2.zero, pad.ProcessUpdate());

		GameObject holder = new GameObject("Arrows");
		// The holder stays inactive while its fields are set and is activated only once they are
		// in place.
		holder.SetActive(false);
		TutorialDpadOverlay arrows = holder.AddComponent<TutorialDpadOverlay>();
		arrows.Up = Child<UISprite>(root, "U");
		arrows.Down = Child<UISprite>(root, "D");
		arrows.Left = Child<UISprite>(root, "L");
		arrows.Right = Child<UISprite>(root, "R");
		holder.SetActive(true);
		Assert.False(arrows.Down.gameObject.activeSelf);
		arrows.SetDirection(Vector2.right);
		Assert.True(arrows.Right.gameObject.activeSelf && !arrows.Up.gameObject.activeSelf);
		// A diagonal direction hides the right arrow.
		arrows.SetDirection(new Vector2(1, 1));
		Assert.False(arrows.Right.gameObject.activeSelf);

		TutorialHand hand = Child<TutorialHand>(root, "Hand");
		hand.Target = arrows.Up;
		loaldingControl loading = Child<loaldingControl>(root, "Loading");
		GameObject mht = Child<MHTOnly>(root, "MHT").gameObject;
		GameObject fail = Child<scSimulateNetFail>(root, "Fail").gameObject;
		GameObject chest = Child<ParticleSystem>(root, "Chest").gameObject;
		chest.AddComponent<VFX_TokenCollect>();
		GameObject fx = Child<ParticleSystem>(root, "Fx").gameObject;
		fx.SetActive(false);
		UILabel count = Child<UILabel>(root, "Count");
		GetInventory inventory = count.gameObject.AddComponent<GetInventory>();
		inventory.Item = TileId.Token;
		Inventory items = GameObject.Find("/Inventory").GetComponent<Inventory>();
		items.AddItem(TileId.Token, 2);
		items.AddItem(TileId.Token_Reward, 3);
		Transform front = GameObject.Find("/Background/3_Front").transform;
		// Kept to check later that the front background layer has moved right.
		float x = front.position.x;
		Host.Frame();

		Assert.Equal("hand_down_icon", hand.GetComponent<UISprite>().spriteName);
		Assert.True(arrows.Up.enabled);
		Assert.False(mht.activeSelf);
		// Comparing with null this way is true for an object that has been destroyed, which
		// happens within the first frame.
		Assert.True(fail == null);
		// Five counts both the two plain and the three reward tokens, and the same count is saved
		// under _Chests.
		Assert.Equal("5", count.text);
		Assert.Equal(5, PlayerPrefs.GetInt("_Chests"));
		// Any token kind counts them all.
		items.AddItem(TileId.Token_Event, 1);
		inventory.Item = TileId.Token_Reward;
		inventory.ForceUpdate();
		Assert.Equal("6", count.text);
		PlayerPrefs.SetInt("_Stamina", 7);
		inventory.Item = TileId.Stamina;
		inventory.ForceUpdate();
		// For stamina the label shows the count over the maximum of 60.
		Assert.Equal("7/60", count.text);
		VFXUtils.PlayFVX(fx);
		Assert.True(fx.activeSelf && fx.GetComponent<ParticleSystem>().isPlaying);

		Host.Frames(4);
		// Five frames after setup the loading sprite is "1".
		Assert.Equal("1", loading.GetComponent<UISprite>().spriteName);
		Host.Frames(4);
		// Nine frames after setup the hand shows its other sprite and the up arrow is switched
		// off.
		Assert.Equal("hand_icon", hand.GetComponent<UISprite>().spriteName);
		Assert.False(arrows.Up.enabled);
		Host.Frames(42);
		// At 51 frames the loading sprite has reached "10", and four frames later it is back at
		// "1".
		Assert.Equal("10", loading.GetComponent<UISprite>().spriteName);
		Host.Frames(4);
		Assert.Equal("1", loading.GetComponent<UISprite>().spriteName);
		Assert.NotNull(chest.GetComponent<VFX_TokenCollect>());
		Host.Frames(6);
		// The chest object is destroyed 61 frames after setup.
		Assert.True(chest == null);
		Assert.True(front.position.x > x);

		Assert.Equal(3, Decorations.Load().decorationPrefabPaths.Length);
		// No Moga controller is reported and the device is not set to touch control.
		Assert.False(scMoga.IsMogaConnected() || GameObject.Find("/Device").GetComponent<Device>().isTouchedControl);
		Debug.Logged -= logs.Add;
		Assert.DoesNotContain(logs, l => l.StartsWith("Error"));
	}
}
