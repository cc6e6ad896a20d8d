/*
 * Drives the game from a fresh start through the menus and world select using the harness, then
 * checks the current screen, saved PlayerPrefs, star totals, analytics events and the shown widget
 * text. Each test first calls Harness.StartGame. It then sets PlayerPrefs, Localization.language
 * or static values before it runs taps, keys and frame steps. The output of Harness.Run("show") is
 * matched as "path: text" lines.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuWorldTests
{
	[Fact]
	public void StartReachesWorldSelect()
	{
		// Clearing the events first means the later check for "resume" can only pass on an event
		// sent by this start.
		Umeng.Analytics.Events.Clear();
		CultureInfo culture = CultureInfo.CurrentUICulture;
		// The invariant culture acts as a system language the game does not know. Restoring the
		// culture in finally keeps later tests on the real culture even if the start throws.
		CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
		try {
			Harness.StartGame();
		} finally {
			CultureInfo.CurrentUICulture = culture;
		}
		Assert.Equal("worlds", UIController.GetInstance().CurrentScreen.name);
		// An unknown system language falls back to Chinese.
		Assert.Equal("Chinese", PlayerPrefs.GetString("Language"));
		Controller controller = Controller.GetInstance();
		// The start stores 1 under a key named by the controller's Version string.
		Assert.Equal(1, PlayerPrefs.GetInt(controller.Version));
		Assert.False(controller.GetGameController().enabled);
		// Cave1 and Cave2 have two levels each and Tutorial six; DevCave is not counted.
		Assert.Equal(30, controller.StarsAvailable);
		Assert.Contains("resume", Umeng.Analytics.Events);
		// Cave2's lock asks for three stars. Job4 in the play tests reaches that with two stars
		// from one run plus one preset star.
		Assert.Contains("worlds/Caves/Cave2/Lock/Required: 3", Harness.Run("show"));
	}

	[Fact]
	public void Job2_CaveThenLevelShowsTheIntroAndPlayStartsWhenTheCameraReachesTheMiner()
	{
		Harness.StartGame();
		Localization.language = "English";
		// The intro reads these saved values back below: the second star is lit and the third is
		// not, and the 1500 score shows with a thousands separator as 1,500.
		PlayerPrefs.SetInt("Cave1.0.stars", 2);
		PlayerPrefs.SetInt("Cave1.0.score", 1500);
		Umeng.Analytics.Events.Clear();
		// The locked cave does nothing.
		Harness.Run("tap worlds/Caves/Cave2");
		Assert.Equal("worlds", UIController.GetInstance().CurrentScreen.name);
		// The Back key leaves the level select as its button does.
		Harness.Run("tap worlds/Caves/Cave1", "frames 5", "key Back", "frames 5");
		Assert.Equal("worlds", UIController.GetInstance().CurrentScreen.name);
		string shown = Harness.Run("tap worlds/Caves/Cave1", "frames 5", "tap level/Levels/Level1", "frames 30", "show");
		Assert.Contains("IntroOverlay/Top/Title: First Dig", shown);
		Assert.Contains("IntroOverlay/Top/LevelName: Dig down to the diamonds", shown);
		Level level = Level.Load("Cave1_1");
		Assert.Contains("IntroOverlay/Left/Time: " + level.timeToComplete, shown);
		// The gem goal is padded to two digits, so a goal of 2 reads "02".
		Assert.Contains("IntroOverlay/Left/Gems: " + level.diamondsToComplete.ToString("00"), shown);
		Assert.Contains("IntroOverlay/Bottom/Highscore: High score: 1,500", shown);
		Assert.Contains("game/Top/Diamonds: 0/2", shown);
		ScreenIntroOverlay intro = Program.Find("IntroOverlay").GetComponent<ScreenIntroOverlay>();
		Assert.True(intro.goStar2.activeSelf);
		Assert.False(intro.goStar3.activeSelf);
		Assert.Contains("start_level:levelDig down to the diamonds", Umeng.Analytics.Events);
		// The intro pauses play with a zero time scale, and Play restores 1.
		Assert.Equal(0f, Time.timeScale);
		GameController game = GameController.GetInstance();
		// Thirteen frames after Play the state is still Idle while the camera pans. Twenty more
		// frames bring the camera onto the miner and switch the state to Playing.
		Harness.Run("tap IntroOverlay/Bottom/Play", "frames 13");
		Assert.Null(GameObject.Find("/UI Root/IntroOverlay"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(GameController.State.Idle, game.currentState);
		Harness.Run("frames 20");
		Assert.Equal(PanTarget.Player, game.mainCamera.CurrentTarget);
		Assert.Equal(GameController.State.Playing, game.currentState);
	}

	[Fact]
	public void SpinShowsCountdownUntilDue()
	{
		Harness.StartGame();
		PlayerPrefs.SetInt("pumd", 1);
		// SPI holds a DateTime in ToBinary form. Setting it spin_interval minus one hours in the
		// past leaves one hour until the spin is due, so the timer reads 1:00:00 or a few seconds
		// less, depending on when the frame ran.
		PlayerPrefs.SetString("SPI", DateTime.Now.AddHours(1 - scVars.spin_interval).ToBinary().ToString());
		PlayerPrefs.SetInt("NewCharacterAvailable", 1);
		Harness.Run("screen title", "frames 3");
		Assert.Matches(@"TopBar/Spin/Timer/Time: 0(0:59:5\d|1:00:00)", Harness.Run("show"));
		Transform bar = Program.Find("worlds/TopBar/Spin/Timer/Progress").transform;
		// With one hour left, the progress bar stands at about half its width.
		Assert.InRange(bar.localScale.x, 0.49f, 0.51f);
		Assert.False(Program.Find("worlds/TopBar/Spin").GetComponent<TweenScale>().enabled);
		// The Hero button pulses because of the NewCharacterAvailable flag, while the spin button
		// does not because the spin is not yet due.
		Assert.True(Program.Find("worlds/TopBar/Hero").GetComponent<TweenScale>().enabled);
		Assert.False(Program.Find("worlds/TopBar/Chest").GetComponent<TweenScale>().enabled);
	}

	[Fact]
	public void WorldsInfoRecords()
	{
		Harness.StartGame();
		Localization.language = "English";
		WorldsInfo worlds = WorldsInfo.Load();
		Assert.False(worlds.IsLocked("Cave1"));
		Assert.True(worlds.IsLocked("Cave2"));
		// Unlocking and purchasing are separate steps: Cave2 stays unpurchased after Unlock until
		// Purchase is called.
		WorldsInfo.Unlock("Cave2");
		Assert.False(worlds.IsLocked("Cave2"));
		Assert.False(WorldsInfo.IsPurchased("Cave2"));
		WorldsInfo.Purchase("Cave2");
		Assert.True(WorldsInfo.IsPurchased("Cave2"));
		// Level index 1 shows as the suffix 2 after the cave's name.
		Assert.Equal("Frost Hollow 2", worlds.FormatCaveName("STR_CAVE_2", 1));
		PlayerPrefs.SetInt("Cave1.1.score", 150);
		PlayerPrefs.SetInt("Cave2.0.score", 50);
		// The total adds up the saved level scores: 150 + 50 = 200.
		Assert.Equal(200, worlds.GetTotalScore());
		PlayerPrefs.SetInt("Cave1.0.stars", 3);
		PlayerPrefs.SetInt("Cave2.1.stars", 1);
		PlayerPrefs.SetInt("DevCave.0.stars", 3);
		Controller controller = Controller.GetInstance();
		controller.RefreshTotalStars();
		// The count is 3 + 1 = 4, because the three DevCave stars are left out of the total.
		Assert.Equal(4, controller.StarsCollected);
		Assert.Equal(30, controller.StarsAvailable);
		// Unlocked, Cave2 opens its level select.
		Harness.Run("screen title", "frames 3", "tap worlds/Caves/Cave2", "frames 3");
		Assert.Equal("Cave2", controller.GetLevelFlow().name);
		Assert.Contains("level/Cave: Frost Hollow", Harness.Run("show"));
	}
}
