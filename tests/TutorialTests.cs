using UnityEngine;
using Xunit;

/// <summary>
/// The tutorials (job 8) walked from the start through the Tutorial cave, and the step rules they
/// rest on. Boards as in PlayTests: @ miner, ? tutorial trigger, . dirt, % breakable wall.
/// </summary>
public class TutorialTests
{
	static GameController Game { get { return GameController.GetInstance(); } }

	static Inventory Stock { get { return GameObject.Find("/Inventory").GetComponent<Inventory>(); } }

	// From the world select: the Tutorial cave's level, its intro dismissed, play under way.
	static void Lesson(int level)
	{
		Harness.StartGame();
		Localization.language = "English";
		Harness.Run("tap worlds/Caves/Tutorial", "frames 20", "tap level/Levels/Level" + level, "frames 5", "key Pause", "frames 40");
		Assert.Equal(GameController.State.Playing, Game.currentState);
	}

	static string Step(string key)
	{
		return Harness.Run("key " + key, "frames 3", "show");
	}

	static string Row(int row)
	{
		return Board.Draw(Game).Split('\n')[row];
	}

	[Fact]
	public void Job8_TheDynamiteLessonShowsItsIntroForcesAUseThenShowsItsOutro()
	{
		Lesson(3);
		Assert.Equal("#@?%%b?.e#", Row(1));
		Assert.Contains("Tutorial Dynamite Intro/Text: Rock in the way?", Step("Horizontal+"));
		Harness.Run("tap Tutorial Dynamite Intro/OK", "frames 2");
		// Time stops with the dynamite button alone on, one stick in stock, the hand pointing.
		Assert.Equal(0f, Time.timeScale);
		string waiting = Harness.Run("show");
		Assert.Contains("HandDown/Instructions: Tap the dynamite button", waiting);
		Assert.Contains("Powerups/Red/Count: 1", waiting);
		Assert.DoesNotContain("Powerups/Blue", waiting);
		Step("Horizontal+");
		Assert.Equal("# @%%b?.e#", Row(1));
		Harness.Run("tap game/Controls/Powerups/Red", "frames 3");
		Assert.Equal(1f, Time.timeScale);
		Harness.Run("frames 80");
		Assert.Equal("# @  b?.e#", Row(1));
		Harness.Run("key Horizontal+", "frames 3", "key Horizontal+", "frames 3", "key Horizontal+", "frames 3");
		Assert.Contains("Tutorial Dynamite Outro/Text: Boom!", Step("Horizontal+"));
		Harness.Run("tap Tutorial Dynamite Outro/OK", "frames 2");
		Step("Horizontal+");
		Step("Horizontal+");
		Assert.Equal(GameController.State.CompletedCooldown, Game.currentState);
	}

	[Theory]
	[InlineData("key PowerupBlue")]
	[InlineData("tap game/Controls/Powerups/Blue")]
	public void Job8_TheFreezeLessonWalkedStraightOnReachesItsOutroAndItsSecondForcedUse(string use)
	{
		Lesson(4);
		Step("Horizontal+");
		// Held on, the miner waits at the boulder the freeze holds over the pit; after the thaw it
		// drops and he walks on to the second trigger.
		Harness.Run("tap Tutorial Freeze Intro/OK", "frames 2", use, "key Horizontal+ 150");
		Assert.Equal("#     @O.?..be#", Row(2));
		Harness.Run("frames 70", "key Horizontal+", "frames 3", "key Horizontal+", "frames 3");
		Assert.Contains("Tutorial Freeze Outro/Text: More boulders ahead.", Step("Horizontal+"));
		Harness.Run("tap Tutorial Freeze Outro/OK", "frames 2");
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("HandDown/Instructions: Tap the freeze button", Harness.Run("show"));
	}

	[Fact]
	public void TheTriggerFiresWithTheMinerOnItSoTheChestGoesBesideHim()
	{
		Lesson(2);
		Assert.NotNull(Object.FindObjectOfType<TutorialTreasure>());
		Step("Horizontal+");
		// The chest hides in the dirt to the right of the trigger's cell.
		Assert.Contains(Game.GetTile(new IntVector2(3, 1)).dynamicTiles, t => t is TileToken);
		Assert.Contains("game/Top/Chests: 1", Step("Horizontal+"));
	}

	[Fact]
	public void TheGrabHintsPointTheTaughtWayAndCloseOnAMoveThatWayOrAfterThirtySeconds()
	{
		Lesson(1);
		Game.Controls = GameController.ControlsConfiguration.DPAD;
		Step("Horizontal+");
		Harness.Run("tap Tutorial Dig Intro/OK", "frames 2");
		TutorialGrab grab = Object.FindObjectOfType<TutorialGrab>();
		Assert.True(grab.Dpad.Right.gameObject.activeInHierarchy);
		Assert.False(grab.Slide.gameObject.activeSelf);
		Assert.True(grab.Instructions.gameObject.activeSelf);
		Step("Horizontal+");
		Assert.False(grab.Instructions.gameObject.activeSelf);
		// Back over the spent trigger: nothing more.
		Assert.DoesNotContain("Tutorial Grab Intro", Step("Horizontal-"));
		Step("Horizontal+");
		Game.Controls = GameController.ControlsConfiguration.SLIDE;
		for (int i = 0; i < 4; i++) {
			Step("Horizontal+");
		}
		Assert.Contains("Tutorial Grab Intro/Text", Harness.Run("show"));
		Harness.Run("tap Tutorial Grab Intro/OK", "frames 2");
		// The slide arrow turns left; standing still, the hint closes after 30 s.
		Assert.True(grab.Slide.Arrow.gameObject.activeInHierarchy);
		Assert.Equal(180f, grab.Slide.Arrow.transform.localEulerAngles.z, 1);
		Harness.Run("frames 880");
		Assert.True(grab.Instructions.gameObject.activeSelf);
		Harness.Run("frames 30");
		Assert.False(grab.Instructions.gameObject.activeSelf);
	}

	[Fact]
	public void AfterTheForcedSpyglassLookTimeRunsAgain()
	{
		Lesson(5);
		Step("Horizontal+");
		Harness.Run("tap Tutorial Spyglass Intro/OK", "frames 2");
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("Powerups/Green/Count: 1", Harness.Run("show"));
		Harness.Run("tap game/Controls/Powerups/Green", "frames 5");
		Assert.Equal("freefloat", UIController.GetInstance().CurrentScreen.name);
		Harness.Run("tap freefloat/Back", "frames 5");
		Step("Horizontal+");
		Step("Horizontal+");
		Assert.Equal("#   @....#", Row(1));
	}

	[Fact]
	public void TheTipTheLevelNamesStopsTimeAndTakingItGrantsItsProp()
	{
		Lesson(6);
		string tip = Harness.Run("show");
		Assert.Contains("MyTutorial/Tip: Score x2 doubles the points", tip);
		Assert.DoesNotContain("Powerups/Yellow", tip);
		Assert.Equal(0f, Time.timeScale);
		Harness.Run("tap MyTutorial/Use", "frames 2");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, Stock.GetItemCount(TileId.Score2x));
		Assert.Contains("Powerups/Yellow/Count: 1", Harness.Run("show"));
		Assert.False(ScreenHUD.isShuangBei);
	}

	[Fact]
	public void RestartingTheLevelStartsItsLessonAgain()
	{
		Lesson(1);
		Step("Horizontal+");
		Harness.Run("tap Tutorial Dig Intro/OK", "frames 2");
		Controller.GetInstance().RestartLevel();
		Harness.Run("frames 2");
		Assert.DoesNotContain("Tutorial", Harness.Run("show"));
		Assert.Single(Object.FindObjectsOfType<TutorialGrab>());
		Harness.Run("key Pause", "frames 40");
		Assert.Contains("Tutorial Dig Intro/Text", Step("Horizontal+"));
	}
}
