/*
 * Wires its NGUI controls in Awake: d-pad presses and slide drags send a direction to
 * Controller.SetDPad, releases clear it a frame later through ReleaseDPad, and power-up buttons
 * trigger the player's power-up. Callers drive the display through Reset, SetForGame,
 * SetForCooldown and the Set methods, which write labels and toggle objects. Each frame Update
 * grants one pending power-up from the static flags isZhaYao, isShuangBei and isBingDong, and
 * counts down the timed message.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The game screen: score, clock, diamonds "n/m", treasure chests and power-up counts, a message
/// line, and the on-screen controls (d-pad or slide area) that feed Controller.SetDPad.
/// </summary>
public class ScreenHUD : MonoBehaviour
{
	public static bool isTeach;
	public static bool isBingDong;
	public static bool isShuangBei;
	public static bool isZhaYao;
	public static bool isHUDShow;
	public static bool isHUDShow_1;
	public static bool isSecondShop;

	/// <summary>
	/// Last value passed to SetClock, in whole seconds.
	/// </summary>
	public int time;

	public UILabel Score;
	public UILabel Clock;
	public UILabel Diamonds;
	public UILabel Chests;
	public UILabel Message;
	public UILabel PowerupGreenCount;
	public UILabel PowerupBlueCount;
	public UILabel PowerupYellowCount;
	public UILabel PowerupRedCount;
	public GameObject PowerupGreen;
	public GameObject PowerupBlue;
	public GameObject PowerupYellow;
	public GameObject PowerupRed;
	public GameObject Hint;
	public GameObject Score2xMark;
	public UITweener ClockWarning;
	public GameObject Controls;
	public Dpad DpadControl;
	public GameObject Slide;
	// Slide distance, in UI units, that counts as one direction.
	public float slideThreshold = 20f;

	/// <summary>
	/// Seconds the current message still has; zero means no timed message.
	/// </summary>
	private float _messageLeft;
	/// <summary>
	/// Drag summed since the last press, release or sent direction.
	/// </summary>
	private Vector2 _slid;
	/// <summary>
	/// The current tutorial overlay, destroyed before another is loaded.
	/// </summary>
	private GameObject _tutorial;

	void Awake()
	{
		Listen(DpadControl.Up, Vector2.up);
		Listen(DpadControl.Down, -Vector2.up);
		Listen(DpadControl.Left, -Vector2.right);
		Listen(DpadControl.Right, Vector2.right);
		Use(PowerupGreen, TileId.FreeFloat);
		Use(PowerupBlue, TileId.StopTime);
		Use(PowerupYellow, TileId.Score2x);
		Use(PowerupRed, TileId.Dynamite);
		UIEventListener.Get(Hint).onClick = delegate(GameObject go) {
			UIController.GetInstance().LoadHint();
		};
		UIEventListener slide = UIEventListener.Get(Slide);
		slide.onDrag = OnSlide;
		// A new press or a release clears the summed drag, so each gesture starts from zero; a
		// release also lets the direction go.
		slide.onPress = delegate(GameObject go, bool pressed) {
			_slid = Vector2.zero;
			if (!pressed) {
				StartCoroutine(ReleaseDPad());
			}
		};
	}

	private void Use(GameObject button, TileId powerup)
	{
		// Each button's closure keeps its own powerup, so every button triggers its own type.
		UIEventListener.Get(button).onClick = delegate(GameObject go) {
			GameController.GetInstance().GetPlayer().TriggerPowerup(powerup);
		};
	}

	private void Listen(ButtonDpad button, Vector2 direction)
	{
		UIEventListener.Get(button.gameObject).onPress = delegate(GameObject go, bool pressed) {
			if (pressed) {
				Controller.GetInstance().SetDPad(direction, true);
			} else {
				StartCoroutine(ReleaseDPad());
			}
		};
	}

	// A tap presses and releases at once; the press is held until the miner has read it.
	private IEnumerator ReleaseDPad()
	{
		yield return null;
		Controller.GetInstance().SetDPad(Vector2.zero, false);
	}

	private void OnSlide(GameObject go, Vector2 delta)
	{
		_slid += delta;
		Vector2 dir = Vector2.zero;
		// Horizontal wins ties: a summed drag of (25,25) with threshold 20 sends right; (5,-30)
		// sends down; (10,12) sends nothing yet.
		if (Mathf.Abs(_slid.x) >= Mathf.Abs(_slid.y) && Mathf.Abs(_slid.x) >= slideThreshold) {
			dir.x = Mathf.Sign(_slid.x);
		} else if (Mathf.Abs(_slid.y) >= slideThreshold) {
			dir.y = Mathf.Sign(_slid.y);
		}
		if (dir != Vector2.zero) {
			// Clearing the sum means each further threshold's worth of drag sends the direction
			// again.
			_slid = Vector2.zero;
			Controller.GetInstance().SetDPad(dir, true);
		}
	}

	void Update()
	{
		// The tips popup's prop: one dynamite, score x2 or freeze, its button shown.
		if (isZhaYao || isShuangBei || isBingDong) {
			// If several flags are set, dynamite wins over score x2, then freeze; all three are
			// cleared, so one item is granted per frame.
			TileId prop = isZhaYao ? TileId.Dynamite : isShuangBei ? TileId.Score2x : TileId.StopTime;
			isZhaYao = isShuangBei = isBingDong = false;
			GameController.GetInstance().GetPowerUpManager().MakeAvailable(prop);
			GameObject.Find("/Inventory").GetComponent<Inventory>().AddItem(prop, 1);
			RefreshPowerUps();
		}
		if (_messageLeft > 0f) {
			// Unscaled time keeps the message counting down even while Time.timeScale is zero.
			_messageLeft -= Time.unscaledDeltaTime;
			if (_messageLeft <= 0f) {
				HideMessage();
			}
		}
	}

	public void Reset(float timeToComplete, int diamondsToComplete, int score1, int score2, int score3)
	{
		SetScore(0);
		SetScore2x(false);
		SetTreasureChests(0);
		// The clock gets timeToComplete cut to whole seconds: 90.7 shows 1:30.
		SetClock((int)timeToComplete, false);
		SetDiamonds(0, diamondsToComplete);
		ResetClockAnimation();
		HideMessage();
		DpadControl.Reset();
		LoadTutorialOverlay();
	}

	// The overlay that the level names, afresh at step 0 for each start.
	private void LoadTutorialOverlay()
	{
		if (_tutorial != null) {
			Destroy(_tutorial);
		}
		string overlay = Controller.GetInstance().GetLevelTutorialOverlay();
		// A null or empty name leaves no overlay; otherwise the named prefab from Resources
		// UI/Tutorials is added under this HUD.
		_tutorial = string.IsNullOrEmpty(overlay) ? null : NGUITools.AddChild(gameObject, Resources.Load("UI/Tutorials/" + overlay, typeof(GameObject)) as GameObject);
	}

	public void RefreshPowerUps()
	{
		PowerUpManager powerUps = GameController.GetInstance().GetPowerUpManager();
		EnablePowerups(powerUps.IsAvailable(TileId.FreeFloat), powerUps.IsAvailable(TileId.StopTime), powerUps.IsAvailable(TileId.Score2x), powerUps.IsAvailable(TileId.Dynamite));
	}

	public void EnablePowerups(bool green, bool blue, bool yellow, bool red)
	{
		PowerupGreen.SetActive(green);
		PowerupBlue.SetActive(blue);
		PowerupYellow.SetActive(yellow);
		PowerupRed.SetActive(red);
	}

	public void SetForGame()
	{
		Controls.SetActive(true);
		RefreshPowerUps();
		// The level's tutorial is the number of its tip in teachLog, shown with time stopped.
		if (int.TryParse(Controller.GetInstance().GetLevelTutorial(), out TilePlayer.teachIndex)) {
			Controller.GetInstance().PauseTime();
			UIController.GetInstance().MyLoadScreen("MyTutorial");
		}
	}

	public void SetForCooldown()
	{
		// Hides the controls and clears any held direction, so a press held as play ends does not
		// carry on.
		Controls.SetActive(false);
		DpadControl.Reset();
		Controller.GetInstance().SetDPad(Vector2.zero, false);
	}

	public void SetScore(int score)
	{
		Score.text = score.ToString();
	}

	public void SetScore2x(bool enable)
	{
		Score2xMark.SetActive(enable);
	}

	public void SetTreasureChests(int tokens)
	{
		Chests.text = tokens.ToString();
	}

	public void SetClock(int timeLeft, bool stopped)
	{
		time = timeLeft;
		// Minutes, then seconds padded to two digits: 125 shows 2:05.
		Clock.text = (timeLeft / 60) + ":" + (timeLeft % 60).ToString("00");
		// The warning plays through the last ten seconds, not while the clock is stopped.
		if (ClockWarning != null) {
			ClockWarning.enabled = timeLeft <= 10 && !stopped;
		}
	}

	public void SetDiamonds(int diamonds, int required)
	{
		Diamonds.text = diamonds + "/" + required;
	}

	public void SetPowerupBlueLabel(int count)
	{
		PowerupBlueCount.text = count.ToString();
	}

	public void SetPowerupGreenLabel(int count)
	{
		PowerupGreenCount.text = count.ToString();
	}

	public void SetPowerupRedLabel(int count)
	{
		PowerupRedCount.text = count.ToString();
	}

	public void SetPowerupYellowLabel(int count)
	{
		PowerupYellowCount.text = count.ToString();
	}

	public void CooldownCountdown(int seconds)
	{
		// A count of 0 or less still shows 1; each number stays for half a second.
		ShowMessage(Mathf.Max(1, seconds).ToString(), 0.5f);
	}

	public void ShowDoorOpened()
	{
		ShowMessage(Localization.Get("STR_HUD_EXIT_OPEN"), 2f);
	}

	private void ShowMessage(string text, float seconds)
	{
		Message.text = text;
		Message.gameObject.SetActive(true);
		_messageLeft = seconds;
	}

	public void ResetClockAnimation()
	{
		if (ClockWarning != null) {
			// Rewinding before disabling makes the next warning start from its first frame.
			ClockWarning.ResetToBeginning();
			ClockWarning.enabled = false;
		}
	}

	public void HideMessage()
	{
		Message.gameObject.SetActive(false);
		// Zeroing the timer keeps Update from hiding the message again.
		_messageLeft = 0f;
	}

	/// <summary>
	/// Shows the d-pad (on the chosen side, unless on-screen controls are hidden) or the slide
	/// area.
	/// </summary>
	public void ResetControllerConfig(GameController.ControlsConfiguration controls, bool dpadOnLeft)
	{
		bool dpad = controls == GameController.ControlsConfiguration.DPAD;
		DpadControl.gameObject.SetActive(dpad && GameController.GetInstance().VirtualControlVisible);
		Slide.SetActive(!dpad);
		Vector3 pos = DpadControl.transform.localPosition;
		// Only the side changes, not the distance from centre: x 200 becomes -200 when the d-pad
		// is on the left.
		pos.x = dpadOnLeft ? -Mathf.Abs(pos.x) : Mathf.Abs(pos.x);
		DpadControl.transform.localPosition = pos;
	}
}
