/*
 * Plays Cave1 and Cave2 levels through the same menu flow a player uses, then moves the miner with
 * key, tap and drag commands. Each test checks the board, drawn as text rows by Board.Draw,
 * alongside game state, saved records and inventory. Play leaves the game in the Playing state on
 * the chosen level, Rows and StaticAt read the board back, and Keys sends moves one at a time.
 * Drawn row 0 is the top wall. In Cave1's six-row first level, drawn row r is grid y = 5 − r, so
 * the exit drawn in row 1, column 8 is StaticAt(8, 4).
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Playing a level (jobs 3 to 5 and 23) and the board rules they rest on.
/// Boards use example/Board.cs's legend: @ miner, x dead miner, # wall, . dirt, O boulder,
/// b y g r diamonds, E/e open/closed exit, / slant, T teleport, &amp; enemy.
/// </summary>
public class PlayTests
{
	/// <summary>
	/// The singleton is looked up on each use, so each test sees the controller of the game it has
	/// just started.
	/// </summary>
	static GameController Game { get { return GameController.GetInstance(); } }

	/// <summary>
	/// The inventory sits on a root object named Inventory. HUD counts, continues and purchases all
	/// change its item counts.
	/// </summary>
	static Inventory Stock { get { return GameObject.Find("/Inventory").GetComponent<Inventory>(); } }

	/// <summary>
	/// Chooses the level through the level select, dismisses the intro and waits for the camera.
	/// </summary>
	static void Play(string cave, int level)
	{
		Harness.StartGame();
		// Setting the level flow directly, with the cave name as both arguments, skips the taps on
		// the world select.
		Controller.GetInstance().SetLevelFlow(cave, cave);
		Harness.Run("screen level");
		// The level argument is the index handed to the level select, so 0 is the cave's first
		// level.
		UIController.GetInstance().CurrentScreen.GetComponent<IScreenLevelSelect>().ActionLevelSelect(level);
		// The Pause key dismisses the intro. Forty frames then give the camera time to reach the
		// miner, and that is when the state turns to Playing.
		Harness.Run("frames 20", "key Pause", "frames 40");
		Assert.Equal(GameController.State.Playing, Game.currentState);
	}

	static string[] Rows()
	{
		// The drawing ends with a newline, and trimming it stops Split from adding an empty last
		// row.
		return Board.Draw(Game).TrimEnd('\n').Split('\n');
	}

	// Presses a key the given number of times, a step (three frames) apart.
	static void Keys(string key, int times)
	{
		for (int i = 0; i < times; i++) {
			Harness.Run("key " + key, "frames 1");
		}
	}

	static TileBasic StaticAt(int x, int y)
	{
		// This reads only the static layer. Pickups such as stamina live separately in the cell's
		// dynamicTiles.
		return Game.GetTile(new IntVector2(x, y)).staticTile;
	}

	[Fact]
	public void Job3_KeysDpadAndSlideMoveTheMinerWhoDigsAndCollects()
	{
		Play("Cave1", 0);
		Game.Controls = GameController.ControlsConfiguration.DPAD;
		Game.ResetControllerConfig();
		// Two key moves and one D-pad move take the miner from column 1 to column 4. On the way he
		// collects the blue diamond in column 3, which is one of the two needed and worth 10
		// points.
		Keys("Horizontal+", 2);
		Harness.Run("tap game/Controls/Dpad/Right", "frames 3");
		string shown = Harness.Run("show");
		Assert.Contains("game/Top/Diamonds: 1/2", shown);
		Assert.Contains("game/Top/Score: 10", shown);
		Assert.Equal("#   @y..e#", Rows()[1]);
		Game.Controls = GameController.ControlsConfiguration.SLIDE;
		Game.ResetControllerConfig();
		// The 60-pixel drag with negative y moves the miner one row down, into drawn row 2.
		Harness.Run("drag game/Controls/Slide 0 -60", "frames 3");
		Assert.Equal("#.O.@....#", Rows()[2]);
		Harness.Run("frames 40");
		Assert.Contains("game/Top/Clock: 0:58", Harness.Run("show"));
	}

	[Fact]
	public void Job4_EnteringTheOpenExitCompletesTheLevelAndShowsTheResults()
	{
		Play("Cave1", 0);
		Localization.language = "English";
		// One star from the next level makes three with this run's two, which opens Cave2.
		PlayerPrefs.SetInt("Cave1.1.stars", 1);
		Assert.Single(Object.FindObjectsOfType<TileDecoration>());
		// Seven moves right carry the miner from column 1 over both diamonds and into the exit at
		// column 8.
		Keys("Horizontal+", 7);
		Assert.Equal(GameController.State.CompletedCooldown, Game.currentState);
		string results = Harness.Run("frames 150", "show");
		Assert.Contains("results/Score: 630", results);
		Assert.Contains("results/Stars/Star2: *", results);
		Assert.DoesNotContain("Star3", results);
		Assert.Contains("results/HighScore: High score: 700", results);
		Assert.Contains("results/NewWorld: New world open: Frost Hollow", results);
		Assert.Equal(630, PlayerPrefs.GetInt("Cave1.0.score"));
		Assert.Equal(2, PlayerPrefs.GetInt("Cave1.0.stars"));
		// The tokens counted during the run equal what the inventory holds afterwards.
		Assert.Equal(Game.GetTokens(), Stock.GetItemCount(TileId.Token));
		Harness.Run("tap results/Next", "frames 20");
		Assert.Equal("Cave1_2", Game.LevelName);
		// The next level has one decoration, at grid (2, 1), so the first level's single
		// decoration was removed when that level unloaded.
		Assert.Equal(new IntVector2(2, 1), Object.FindObjectsOfType<TileDecoration>().Single().tileGridPosition);
	}

	[Fact]
	public void Job5_TheClockRunsOutThenAContinueRespawnsWithTwentySeconds()
	{
		Play("Cave1", 0);
		// Fifty gold covers the continue. Fifteen gold is left afterwards, which puts the price at
		// 35, the exact amount the grace test adds.
		Stock.AddItem(TileId.Premium, 50);
		Harness.Run("frames 1800");
		Assert.Equal(GameController.State.Failed, Game.currentState);
		string shown = Harness.Run("frames 100", "show");
		Assert.Contains("continue/Cost:", shown);
		Assert.Equal(GameController.State.WaitForContinue, Game.currentState);
		Harness.Run("tap continue/ContinueButton");
		Assert.Equal(15, Stock.GetItemCount(TileId.Premium));
		// A countdown showing 3 appears two frames after continuing, and the miner is back in play
		// 95 frames later with 20 seconds on the clock.
		Assert.Contains("game/Message: 3", Harness.Run("frames 2", "show"));
		Harness.Run("frames 95");
		Assert.Equal(GameController.State.Playing, Game.currentState);
		Assert.Equal(20, Game.GetTimeLeft());
		Assert.False(Game.PlayerCharacter.killed);
	}

	[Fact]
	public void Job5_ABoulderKillsTheMinerAndGivingUpLeavesTheLevel()
	{
		Play("Cave1", 0);
		Harness.Run("key Vertical-", "key Vertical-", "frames 3", "key Horizontal+", "frames 3", "key Vertical-", "frames 10");
		Assert.Equal("#.x......#", Rows()[4]);
		Assert.Equal(GameController.State.Failed, Game.currentState);
		Harness.Run("frames 100");
		Assert.Equal("continue", UIController.GetInstance().CurrentScreen.name);
		Harness.Run("tap continue/GiveUpButton");
		Assert.Equal("level", UIController.GetInstance().CurrentScreen.name);
		// Giving up returns to the level select and disables the game controller.
		Assert.False(Game.enabled);
	}

	[Fact]
	public void WithinGraceTimeAKilledMinerRevivesInPlaceWithABlast()
	{
		Play("Cave1", 0);
		Stock.AddItem(TileId.Premium, 35);
		// A kill with a null killer fails the level, and the continue screen is up 100 frames
		// later.
		Game.Kill(Game.PlayerCharacter, null);
		Harness.Run("frames 100", "tap continue/ContinueButton", "frames 95");
		Assert.Equal(GameController.State.Playing, Game.currentState);
		// This kill comes right after the continue's respawn, inside the grace time. The miner
		// therefore revives where he stands and blasts the cells around him instead of failing.
		Game.Kill(Game.PlayerCharacter, null);
		Harness.Run("frames 2");
		Assert.Equal(GameController.State.Playing, Game.currentState);
		Assert.False(Game.PlayerCharacter.killed);
		// The blasts cleared the dirt and the boulder around the miner.
		Assert.Equal("#@ b.y..e#", Rows()[1]);
		Assert.Equal("#  . ....#", Rows()[2]);
		// Seventy frames later the grace time is over, and the same kill fails the level.
		Harness.Run("frames 70");
		Game.Kill(Game.PlayerCharacter, null);
		Harness.Run("frames 2");
		Assert.Equal(GameController.State.Failed, Game.currentState);
	}

	[Fact]
	public void DiggingLeavesAnEmptyTileShapedByItsNeighbours()
	{
		Play("Cave1", 0);
		// One step down moves the miner from (1, 4) to (1, 3), which leaves both cells as static
		// empty tiles.
		Keys("Vertical-", 1);
		// (1,3) shows edges to the dirt below and the wall left, none to the boulder's empty cell
		// or to the dug cell above, whose edge toward it goes.
		Assert.IsType<TileEmpty>(StaticAt(1, 3));
		Assert.Equal(TileDirection._00dl, StaticAt(1, 3).direction);
		Assert.Equal(TileDirection._ur0l, StaticAt(1, 4).direction);
		Assert.IsType<TileDirt>(StaticAt(2, 4));
	}

	[Fact]
	public void BouldersFallOnlyWhileGravityIsOnAndRestOnTheMinerUntilTheyFall()
	{
		Play("Cave1", 0);
		Assert.Equal("#.O. ....#", Rows()[2]);
		Assert.Equal("#...O.g..#", Rows()[3]);
		Harness.Run("key Vertical-", "key Vertical-", "frames 3", "key Horizontal+", "frames 30");
		Assert.Equal("# @.O.g..#", Rows()[3]);
		Assert.Equal(GameController.State.Playing, Game.currentState);
		// With gravity off, the boulder resting on the miner stays in place when he steps left.
		// Turning gravity back on drops it one row, into the cell he left.
		Game.ApplyGravity = false;
		Harness.Run("key Horizontal-", "frames 30");
		Assert.Equal("# O. ....#", Rows()[2]);
		Game.ApplyGravity = true;
		Harness.Run("frames 10");
		Assert.Equal("#  . ....#", Rows()[2]);
		Assert.Equal("#@O.O.g..#", Rows()[3]);
	}

	[Fact]
	public void TheMinerPushesABoulderSidewaysIntoAFreeCell()
	{
		Play("Cave1", 0);
		Keys("Horizontal+", 2);
		Keys("Vertical-", 2);
		Keys("Vertical+", 1);
		Keys("Horizontal+", 2);
		Keys("Vertical-", 1);
		// Stepping left into the boulder at column 4 pushes it into the free column 3, and the
		// miner takes its cell.
		Assert.Equal("#.. O@g..#", Rows()[3]);
		Keys("Horizontal-", 1);
		// The yellow diamond above followed the miner down into the cell he left.
		Assert.Equal("#..O@yg..#", Rows()[3]);
	}

	[Fact]
	public void TheExitOpensOnlyWithEnoughDiamonds()
	{
		Play("Cave1", 0);
		Assert.False(Game.CanEndLevel());
		// Three steps right collect only the blue diamond, one of the two needed, so the exit
		// stays closed. Two more steps collect the yellow one in column 5 and open the exit.
		Keys("Horizontal+", 3);
		Assert.Equal(TileId.EndClosed, StaticAt(8, 4).tileType);
		Keys("Horizontal+", 2);
		Assert.Equal(TileId.End, StaticAt(8, 4).tileType);
		Assert.True(Game.CanEndLevel());
	}

	[Fact]
	public void EnemiesWalkAndKillTheMinerOnContact()
	{
		Play("Cave1", 1);
		string corridor = Rows()[4];
		Assert.Contains("&", corridor);
		Harness.Run("frames 10");
		Assert.NotEqual(corridor, Rows()[4]);
		// Digging down three rows and right two puts the miner in the enemy's corridor, and
		// contact within 60 frames fails the level.
		Keys("Vertical-", 3);
		Keys("Horizontal+", 2);
		Harness.Run("frames 60");
		Assert.Equal(GameController.State.Failed, Game.currentState);
	}

	[Fact]
	public void BouldersSlideOffSlantsAndTeleportsCarryTheMinerAcross()
	{
		Play("Cave2", 0);
		Harness.Run("frames 30");
		Assert.Equal("#.. /#..#..#", Rows()[3]);
		Assert.Equal("#..O....#.y#", Rows()[5]);
		Keys("Vertical-", 5);
		Keys("Horizontal+", 5);
		Keys("Vertical+", 2);
		Keys("Horizontal+", 1);
		Harness.Run("frames 5");
		// After the last step the miner stands at (9, 3), carried there by a teleport.
		Assert.Equal(new IntVector2(9, 3), Game.PlayerCharacter.tileGridPosition);
		Keys("Vertical-", 1);
		Keys("Horizontal+", 1);
		Assert.True(Game.CanEndLevel());
		Keys("Vertical+", 4);
		Assert.Equal(GameController.State.CompletedCooldown, Game.currentState);
	}

	[Fact]
	public void StaminaAndCouponTilesLoadWithTheLevel()
	{
		Harness.StartGame();
		// A copy of the level text placed under the persistent data path, with one fragment of its
		// tile data changed, is loaded in place of the built-in asset, as the tile checks below
		// show.
		string levels = Path.Combine(Application.persistentDataPath, "Resources/Game/Levels");
		Directory.CreateDirectory(levels);
		string level = ((TextAsset)Resources.Load("Game/Levels/Cave1_1")).text;
		File.WriteAllText(Path.Combine(levels, "Cave1_1.txt"), level.Replace("[3,0,2,15,2,16", "[3,0,79,15,80,16"));
		Harness.Run("tap worlds/Caves/Cave1", "frames 20", "tap level/Levels/Level1", "frames 5", "key Pause", "frames 40");
		Assert.Equal(GameController.State.Playing, Game.currentState);
		// Each pickup is the single entry in its cell's dynamic tiles, separate from the static
		// dirt.
		Assert.Equal(TileId.Stamina, Game.GetTile(new IntVector2(2, 4)).dynamicTiles.Single().tileType);
		Assert.Equal(TileId.PhysicalCoupon, Game.GetTile(new IntVector2(4, 4)).dynamicTiles.Single().tileType);
	}

	[Fact]
	public void RecordsOnlyGoUp()
	{
		Play("Cave1", 0);
		// Saved records above this run's 630 score and two stars stay as they are, and the game's
		// high score reads the saved 900.
		PlayerPrefs.SetInt("Cave1.0.score", 900);
		PlayerPrefs.SetInt("Cave1.0.stars", 3);
		Keys("Horizontal+", 7);
		Harness.Run("frames 150");
		Assert.Equal(900, PlayerPrefs.GetInt("Cave1.0.score"));
		Assert.Equal(3, PlayerPrefs.GetInt("Cave1.0.stars"));
		Assert.Equal(900, Game.GetHighScore());
	}

	[Fact]
	public void Job23_DebugScreensLoadDecorationsAndSendLevelEvents()
	{
		Harness.StartGame();
		// These debug components provide the labelled buttons that Host.ClickGUI presses.
		new GameObject("debug").AddComponent<TestResources>();
		new GameObject("example").AddComponent<Example>();
		Host.ClickGUI("LOAD SINGLE");
		Host.Frame();
		Assert.NotNull(GameObject.Find("BD_fungus_mid_01(Clone)"));
		Host.ClickGUI("UNLOAD SINGLE");
		Host.Frame();
		Assert.Null(GameObject.Find("BD_fungus_mid_01(Clone)"));
		Host.ClickGUI("LOAD DECORATIONS");
		Host.Frames(5);
		// Loading decorations fills three prefabs. Unloading them after the level events sets the
		// array to null and removes the instance.
		Assert.Equal(3, TileTypes.instance.decorationPrefabs.Length);
		Assert.NotNull(GameObject.Find("BD_fungus_mid_01(Clone)"));
		Host.ClickGUI("UNLOAD DECORATIONS");
		Host.ClickGUI("StartLevel");
		Host.ClickGUI("FinishLevel");
		Host.Frame();
		Assert.Null(TileTypes.instance.decorationPrefabs);
		Assert.Null(GameObject.Find("BD_fungus_mid_01(Clone)"));
		// The example sends its placeholder level name with both events.
		Assert.Contains("start_level:your level name", Umeng.Analytics.Events);
		Assert.Contains("finish_level:your level name", Umeng.Analytics.Events);
	}
}
