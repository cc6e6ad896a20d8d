/*
 * Exercises the four power-ups, the hint popup and PowerUpManager availability on Cave1's first
 * level, which is reached from the world select. Stock is added straight to the Inventory before
 * each use. Results are read from drawn board rows, from GameController's StopTime, ApplyGravity
 * and ScoreMultiplier, and from the current screen and time scale. On the HUD, Red places dynamite
 * and Green starts free float. The PowerupRed key doubles the score, PowerupGreen places dynamite
 * and PowerupBlue freezes time.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Power-ups (job 6), the hint popup (job 7) and the rules they rest on. Boards as in PlayTests:
/// @ miner, # wall, . dirt, O boulder, b y g diamonds, e closed exit, i dynamite stick.
/// </summary>
public class PowerupTests
{
	static GameController Game { get { return GameController.GetInstance(); } }

	static Inventory Stock { get { return GameObject.Find("/Inventory").GetComponent<Inventory>(); } }

	// The first cave's first level, through the level select, the intro dismissed.
	static void Play()
	{
		Harness.StartGame();
		// After the level tap, Pause dismisses the intro, and forty frames let the camera reach
		// the miner.
		Harness.Run("tap worlds/Caves/Cave1", "frames 20", "tap level/Levels/Level1", "frames 5", "key Pause", "frames 40");
		Assert.Equal(GameController.State.Playing, Game.currentState);
	}

	static string Row(int i)
	{
		// The trailing newline is kept here. It only adds an empty last element, which the indices
		// used never reach.
		return Board.Draw(Game).Split('\n')[i];
	}

	[Fact]
	public void Job6_HudButtonsAndKeysUseOnePowerupFromStock()
	{
		Play();
		// With an empty stock none of the four uses does anything. Only the first step right
		// shows, leaving the miner in column 2.
		Harness.Run("key Horizontal+", "frames 3", "tap game/Controls/Powerups/Red", "key PowerupBlue", "key PowerupRed", "tap game/Controls/Powerups/Green");
		Assert.Equal("# @b.y..e#", Row(1));
		Assert.False(Game.StopTime);
		Assert.Equal(1f, Game.ScoreMultiplier);
		Assert.Equal("game", UIController.GetInstance().CurrentScreen.name);

		Stock.AddItem(TileId.Dynamite, 1);
		Stock.AddItem(TileId.StopTime, 1);
		Stock.AddItem(TileId.Score2x, 1);
		Stock.AddItem(TileId.FreeFloat, 1);
		Harness.Run("tap game/Controls/Powerups/Red");
		Assert.Equal("# @i.y..e#", Row(1));
		Harness.Run("key PowerupBlue", "key PowerupRed");
		Assert.True(Game.StopTime);
		Assert.False(Game.ApplyGravity);
		Assert.Equal(2f, Game.ScoreMultiplier);
		Assert.Contains("game/Top/Score2x: x2", Harness.Run("show"));
		// Seventy-five frames later the stick has gone off and cleared columns 3 and 4 of the row.
		Harness.Run("frames 75");
		Assert.Equal("# @  y..e#", Row(1));
		int clock = Game.GetTimeLeft();
		float view = Game.mainCamera.viewsizeY;

		Harness.Run("tap game/Controls/Powerups/Green", "frames 1");
		Assert.Equal("freefloat", UIController.GetInstance().CurrentScreen.name);
		// Entering free float puts 14 to 15 seconds more on the clock than before.
		Assert.InRange(Game.GetTimeLeft(), clock + 14, clock + 15);
		// Wide bounds stop the camera from being clamped, so the drag can be measured: 100 pixels
		// to the right move the camera 1 unit left.
		Game.mainCamera.SetLevelBounds(new Vector2(-50f, -50f), new Vector2(50f, 50f));
		float x = Game.mainCamera.transform.position.x;
		Harness.Run("drag freefloat 100 0");
		Assert.Equal(x - 1f, Game.mainCamera.transform.position.x, 3);
		Harness.Run("key Horizontal- 10");
		Assert.True(Game.mainCamera.transform.position.x < x - 1.4f);
		Assert.Equal("# @  y..e#", Row(1));
		// OK leaves free float with the camera back on the miner at its earlier view size. The
		// board did not change while free float was open.
		Harness.Run("key OK", "frames 2");
		Assert.Equal("game", UIController.GetInstance().CurrentScreen.name);
		Assert.Equal(PanTarget.Player, Game.mainCamera.CurrentTarget);
		Assert.Equal(view, Game.mainCamera.viewsizeY);
		string hud = Harness.Run("show");
		// Each of the four power-ups was used once from a stock of one.
		foreach (string colour in new[] { "Green", "Blue", "Yellow", "Red" }) {
			Assert.Contains("game/Controls/Powerups/" + colour + "/Count: 0", hud);
		}
	}

	[Fact]
	public void Job7_HintPopBuysWithGoldOrOpensTheGoldStore()
	{
		Play();
		Stock.AddItem(TileId.Premium, 15);
		// Picking a power-up with no stock offers it for 10 gold and stops time while the offer is
		// open.
		Harness.Run("tap game/Controls/Hint", "tap HintPop/Red");
		string panel = Harness.Run("show");
		Assert.Contains("HintPop/Buy/Yes/UseGold/Price: 10", panel);
		Assert.Equal(0f, Time.timeScale);
		// Buying spends 10 of the 15 gold on three dynamite, closes the popup and restores the
		// time scale.
		Harness.Run("tap HintPop/Buy/Yes", "frames 1");
		Assert.Equal(3, Stock.GetItemCount(TileId.Dynamite));
		Assert.Equal(5, Stock.GetItemCount(TileId.Premium));
		Assert.Null(GameObject.Find("/UI Root/HintPop"));
		Assert.Equal(1f, Time.timeScale);

		// With dynamite in stock, picking Red uses one directly (3 to 2) and closes the popup
		// without making an offer.
		Harness.Run("tap game/Controls/Hint", "tap HintPop/Red", "frames 1");
		Assert.Equal(2, Stock.GetItemCount(TileId.Dynamite));
		Assert.Null(GameObject.Find("/UI Root/HintPop"));

		// The 5 gold left is short of the price, so Yes opens the gold store inside the popup
		// instead of buying.
		Harness.Run("tap game/Controls/Hint", "tap HintPop/Blue", "tap HintPop/Buy/Yes", "frames 1");
		Assert.Contains("HintPop/BuyGold/goldstore(Clone)/Title", Harness.Run("show"));
		Assert.Equal(0f, Time.timeScale);
		// While time is stopped the board does not act.
		string board = Board.Draw(Game);
		int clock = Game.GetTimeLeft();
		Harness.Run("key Horizontal+ 3");
		Assert.Equal(board, Board.Draw(Game));
		Assert.Equal(clock, Game.GetTimeLeft());
		// Back in the gold store leaves it as its close button does, and the level goes on.
		Harness.Run("key Back", "frames 1");
		Assert.Null(GameObject.Find("/UI Root/HintPop"));
		Assert.NotNull(GameObject.Find("/UI Root/game"));
		Assert.Equal(1f, Time.timeScale);
		// Nothing was bought: there is no freeze in stock and the 5 gold remain.
		Assert.Equal(0, Stock.GetItemCount(TileId.StopTime));
		Assert.Equal(5, Stock.GetItemCount(TileId.Premium));

		// Back also closes the plain offer and restarts time.
		Harness.Run("tap game/Controls/Hint", "tap HintPop/Blue", "key Back");
		Assert.Null(GameObject.Find("/UI Root/HintPop"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AvailabilityComesFromSavedFlagsOutsidePlayAndMakeAvailableGrantsStockOnce()
	{
		Harness.StartGame();
		// Asked before its Start, a manager has nothing available.
		Assert.False(new GameObject("early").AddComponent<PowerUpManager>().IsAvailable(TileId.Dynamite));
		PowerUpManager powerUps = Game.GetPowerUpManager();
		Assert.False(powerUps.IsAvailable(TileId.Dynamite));
		// With the "pumf" flag saved, the freeze counts as available outside a level even with no
		// stock.
		PlayerPrefs.SetInt("pumf", 1);
		Assert.True(powerUps.IsAvailable(TileId.StopTime));
		scVars.init_dynamite = 2;
		// MakeAvailable grants init_dynamite stock only the first time. After one of the two
		// sticks is used, a second call leaves the count at 1.
		powerUps.MakeAvailable(TileId.Dynamite);
		Assert.True(powerUps.IsAvailable(TileId.Dynamite));
		Assert.Equal(2, Stock.GetItemCount(TileId.Dynamite));
		Stock.ConsumeItem(TileId.Dynamite, 1);
		powerUps.MakeAvailable(TileId.Dynamite);
		Assert.Equal(1, Stock.GetItemCount(TileId.Dynamite));
		// scVars is static, so the dynamite grant is set back to 0 before other tests run.
		scVars.init_dynamite = 0;
		Assert.False(powerUps.IsAvailable(TileId.Score2x));
		Harness.Run("tap worlds/Caves/Cave1", "frames 20", "tap level/Levels/Level1", "frames 5", "key Pause", "frames 40");
		// Score2x is unavailable on the menu but becomes available once a level is under way.
		Assert.True(powerUps.IsAvailable(TileId.Score2x));
	}

	[Fact]
	public void ATutorialMaskLeavesOnlyItsPowerupAndNoMoves()
	{
		Play();
		Stock.AddItem(TileId.Dynamite, 1);
		Stock.AddItem(TileId.Score2x, 1);
		// With a mask that keeps only FREEZE, the dynamite button, the score key and the step
		// right are all ignored. The miner stays in column 1 and stock is untouched.
		Game.GetPlayer().IgnoreInputsExcept(TilePlayer.InputMask.FREEZE);
		Harness.Run("tap game/Controls/Powerups/Red", "key PowerupRed", "key Horizontal+", "frames 3");
		Assert.Equal("#@.b.y..e#", Row(1));
		Assert.Equal(1, Stock.GetItemCount(TileId.Score2x));
		// Clearing the mask lets the same two uses through, and each takes one item from stock.
		Game.GetPlayer().IgnoreInputs(TilePlayer.InputMask.NONE);
		Harness.Run("tap game/Controls/Powerups/Red", "key PowerupRed");
		Assert.Equal(0, Stock.GetItemCount(TileId.Dynamite));
		Assert.Equal(0, Stock.GetItemCount(TileId.Score2x));
	}

	[Fact]
	public void TheHerosBonusLengthensFreezeAndScoreX2()
	{
		Play();
		// With the Explorer hero the freeze still holds 285 frames after use and is over 20 frames
		// later. The camera corners are white while it lasts and black afterwards.
		CharacterManager.GetInstance().CharacterID = "Explorer";
		Stock.AddItem(TileId.StopTime, 1);
		Harness.Run("key PowerupBlue", "frames 200");
		Assert.Equal(Color.white, Game.mainCamera.CornersColor);
		Harness.Run("frames 85");
		Assert.True(Game.StopTime);
		Harness.Run("frames 20");
		Assert.False(Game.StopTime);
		Assert.True(Game.ApplyGravity);
		Assert.Equal(Color.black, Game.mainCamera.CornersColor);

		// The Tester hero gets the same longer score doubling, which ends between 285 and 305
		// frames.
		CharacterManager.GetInstance().CharacterID = "Tester";
		Stock.AddItem(TileId.Score2x, 1);
		Harness.Run("key PowerupRed", "frames 285");
		Assert.Equal(2f, Game.ScoreMultiplier);
		Harness.Run("frames 20");
		Assert.Equal(1f, Game.ScoreMultiplier);
	}

	[Fact]
	public void TheStickBlowsUpTheThreeByThreeCellsAroundItAfterItsFuse()
	{
		Play();
		Stock.AddItem(TileId.Dynamite, 1);
		// Stepping down puts the miner in drawn row 2, column 1, and the stick waits out its fuse:
		// 58 frames in, nothing has blown.
		Harness.Run("key Vertical-", "frames 3", "key PowerupGreen", "frames 58");
		Assert.Equal("#@O. ....#", Row(2));
		Harness.Run("frames 3");
		// Chests hidden in the blown dirt show up as $.
		Assert.Equal("##########\n# .b.y..e#\n#@ . ....#\n#  .O.g..#\n#  ......#\n##########\n", Board.Draw(Game).Replace('$', ' '));
	}
}
