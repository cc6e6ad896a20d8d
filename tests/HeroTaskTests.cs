/*
 * Tests the hero screen, the mystery box draws and the task screen. Each test starts a fresh game
 * and then works on the shared Inventory object and the GachaManager and task manager instances.
 * Open catches the prizes a box hands to its callback, Diamonds feeds the task manager the events
 * a collected diamond sends, and Active reads whether an object under a screen is switched on.
 * Tests that change static odds restore them in finally, since the next test starts from the same
 * statics.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HeroTaskTests
{
	static Inventory Inv()
	{
		// The Inventory component on the root object named Inventory.
		return GameObject.Find("/Inventory").GetComponent<Inventory>();
	}

	static MysteryBox.CharmInfo[] Open(TileId box)
	{
		// Prizes are set only if OpenBox calls back before it returns; otherwise this gives null.
		MysteryBox.CharmInfo[] prizes = null;
		GachaManager.GetInstance().OpenBox(box, p => prizes = p);
		return prizes;
	}

	// What a collected diamond sends.
	static void Diamonds(int n)
	{
		// Each call sends one event of amount 1, so Diamonds(12) counts 12 diamonds toward every
		// diamond task.
		for (int i = 0; i < n; i++) {
			MonoSingletion<MesManager>.Instance.Check(new TaskEventArgs { id = "Diamond", amount = 1 });
		}
	}

	static bool Active(string path)
	{
		// Splits at the last slash: for "tasks/Content/Task2/Claim" the parent
		// "tasks/Content/Task2" is found through Program.Find and "Claim" through Transform.Find;
		// activeSelf is the object's own flag, regardless of its parents, and a missing object
		// throws.
		return Program.Find(path.Substring(0, path.LastIndexOf('/'))).transform.Find(path.Substring(path.LastIndexOf('/') + 1)).gameObject.activeSelf;
	}

	[Fact]
	public void HeroScreenBuysAndSelects()
	{
		Harness.StartGame();
		// 60 gold bars: the hero costs 50, which leaves the 10 checked after buying.
		Inv().AddItem(TileId.Premium, 60);
		string shown = Harness.Run("screen character", "frames 2", "show");
		Assert.Contains("character/Select/Label: " + Localization.Get("STR_SELECTED"), shown);
		Assert.Equal(2, Program.Find("character/Scroll/Grid").transform.childCount);
		// Right goes to the locked hero; once more stays there (the dev-only hero has no panel).
		shown = Harness.Run("tap character/Right", "tap character/Right", "show");
		// Two taps on Right: the first reaches the locked hero, the second stays on it.
		Assert.Contains("character/BuyNow/lbPrice: 50", shown);
		Assert.Contains("character/Collection/Slot0/Count: 0/3", shown);
		Harness.Run("tap character/BuyNow");
		Assert.Equal(10, Inv().GetItemCount(TileId.Premium));
		Assert.Contains("Explorer", Achievements.Unlocked);
		// Once bought, the buy button is hidden.
		Assert.False(Active("character/BuyNow"));
		Harness.Run("tap character/Select");
		Assert.Equal("Explorer", CharacterManager.GetInstance().CharacterID);
		Assert.Equal("freeze", CharacterManager.GetInstance().CurCharacterInfo.powerType);
		Assert.Equal("Explorer", PlayerPrefs.GetString("CharacterID"));
	}

	[Fact]
	public void MysteryBoxPaysOutAndNamesRewards()
	{
		Harness.StartGame();
		GachaManager gacha = GachaManager.GetInstance();
		Inv().AddItem(TileId.Token, 1);
		Inv().AddItem(TileId.Token_Event, 1);
		// One plain and one event token make two in all, and the event token is the one spent
		// first.
		Assert.Equal(2, gacha.TotalTokens());
		Assert.Equal(TileId.Token_Event, gacha.TokenToConsume());
		MysteryBox.CharmInfo[] prizes = Open(TileId.Token);
		// A box gives one, two, three or ten prizes.
		Assert.Contains(prizes.Length, new[] { 1, 2, 3, 10 });
		int charms = gacha.GetCharms().Sum(c => gacha.GetCharmsCollected(c.ID));
		int items = new[] { TileId.Dynamite, TileId.StopTime, TileId.Score2x, TileId.FreeFloat, TileId.Premium }.Sum(t => Inv().GetItemCount(t));
		// Every prize lands either as a collected charm or as one of these items, so the two
		// counts together equal the number of prizes.
		Assert.Equal(prizes.Length, charms + items);
		Assert.Equal("STR_HERO_EXPLORER", gacha.GetRewardName("Explorer"));
		Assert.Equal("STR_CAVE_2", gacha.GetRewardName("Cave2"));
		Assert.Equal("STR_BUNDLE_STARTER", gacha.GetRewardName("bundle_starter"));
		string file;
		int required, collected;
		Assert.True(gacha.IsRewardUnlocked("Miner", out file, out required, out collected));
		gacha.SetCharmsCollected("charm_explorer", 2);
		// Two of the three charms are not enough to unlock the hero.
		Assert.False(gacha.IsRewardUnlocked("Explorer", out file, out required, out collected));
		Assert.Equal(3, required);
		gacha.CompleteCollection("charm_cave2");
		// Completing the cave charm collection unlocks that world in the saved world data.
		Assert.False(WorldsInfo.Load().IsLocked("Cave2"));
	}

	[Fact]
	public void TaskScreenShowsDiamondsAndClaims()
	{
		Harness.StartGame();
		Diamonds(12);
		string shown = Harness.Run("screen tasks", "frames 1", "show");
		// The first task shows its progress capped at 10/10 although 12 diamonds were collected.
		Assert.Contains("tasks/Content/Task1/Name: Collect 10 diamonds(10/10)", shown);
		Assert.Contains("tasks/Content/Task2/Name: Collect 20 diamonds(12/20)", shown);
		Assert.Contains("tasks/Content/Task1/Claim/Label: " + Localization.Get("STR_TASK_CLAIM"), shown);
		Assert.False(Active("tasks/Content/Task2/Claim"));
		// Accepting a task short of its target offers no claim.
		Program.Find("tasks/Content/Task2").GetComponent<TaskItem>().GetTask();
		Assert.False(Active("tasks/Content/Task2/Claim"));
		Harness.Run("tap tasks/Content/Task1/Claim");
		// Claiming the first task pays one Score2x power-up.
		Assert.Equal(1, Inv().GetItemCount(TileId.Score2x));
	}

	[Fact]
	public void RarityFollowsBoxType()
	{
		// The odds are static and shared by all tests, so the old string is kept and put back in
		// finally.
		string odds = scVars.sGatchaRewards;
		// Token: all common (1 prize); Token_Reward: all special (2); Token_Purchase: all rare (3).
		scVars.sGatchaRewards = "100,0,0, 0,100,0, 0,0,100, 0,0,0, 0,0,0, 0,0,0";
		try {
			Harness.StartGame();
			for (int i = 0; i < 5; i++) {
				// An event token draws like a plain token: common, with one prize.
				Assert.Equal(GachaManager.Rarity.COMMON, GachaManager.GetInstance().DetermineRarity(TileId.Token_Event));
				Assert.Equal(GachaManager.Rarity.SPECIAL, GachaManager.GetInstance().DetermineRarity(TileId.Token_Reward));
				Assert.Equal(GachaManager.Rarity.RARE, GachaManager.GetInstance().DetermineRarity(TileId.Token_Purchase));
			}
			// The prize count follows the rarity: one for common, two for special, three for rare.
			Assert.Single(Open(TileId.Token));
			Assert.Equal(2, Open(TileId.Token_Reward).Length);
			Assert.Equal(3, Open(TileId.Token_Purchase).Length);
		} finally {
			scVars.sGatchaRewards = odds;
		}
	}

	[Fact]
	public void NoCharmLeftForcesPowerUps()
	{
		Harness.StartGame();
		GachaManager gacha = GachaManager.GetInstance();
		foreach (MysteryBox.CharmInfo charm in gacha.GetCharms()) {
			// Only entries carrying the CHARM flag are completed, so power-ups and currency stay
			// drawable.
			if ((charm.type & MysteryBox.BoxAttribute.CHARM) != 0) {
				gacha.CompleteCollection(charm.ID);
			}
		}
		Assert.Equal(0, gacha.CharmInventoryAvailable());
		// A limited power-up at its limit is left out.
		MysteryBox.CharmInfo dynamite = gacha.GetCharms().Single(c => c.ID == "pu_dynamite");
		// Replacing the type drops every other flag, leaving dynamite a pure power-up whose
		// available count is zero.
		dynamite.type = MysteryBox.BoxAttribute.POWERUP;
		dynamite.totalAvailable = 0;
		// Reward boxes have no power-up or currency odds of their own.
		int drawn = 0;
		for (int i = 0; i < 5; i++) {
			MysteryBox.CharmInfo[] prizes = Open(TileId.Token_Reward);
			Assert.All(prizes, p => Assert.True((p.type & MysteryBox.BoxAttribute.POWERUP) != 0));
			drawn += prizes.Length;
		}
		// Dynamite is left out of the sum: every prize drawn is one of the three other power-ups,
		// and no gold bar comes out.
		Assert.Equal(drawn, new[] { TileId.StopTime, TileId.Score2x, TileId.FreeFloat }.Sum(t => Inv().GetItemCount(t)));
		Assert.Equal(0, Inv().GetItemCount(TileId.Premium));
	}

	[Fact]
	public void ANoLimitCharmAtItsLimitIsStillDrawn()
	{
		Harness.StartGame();
		GachaManager gacha = GachaManager.GetInstance();
		foreach (MysteryBox.CharmInfo charm in gacha.GetCharms()) {
			if (charm.ID == "charm_explorer") {
				// Only this charm keeps its weight, and NOLIMIT lets it be drawn even after its
				// full set of three is collected.
				charm.type |= MysteryBox.BoxAttribute.NOLIMIT;
			} else {
				charm.weight = 0;
			}
		}
		gacha.SetCharmsCollected("charm_explorer", 3);
		Assert.All(Open(TileId.Token_Reward), p => Assert.Equal("charm_explorer", p.ID));
	}

	[Fact]
	public void NothingToDrawGivesOneGoldBar()
	{
		Harness.StartGame();
		foreach (MysteryBox.CharmInfo charm in GachaManager.GetInstance().GetCharms()) {
			// With every weight zero nothing can be drawn, and the box falls back to a single gold
			// bar.
			charm.weight = 0;
		}
		MysteryBox.CharmInfo[] prizes = Open(TileId.Token_Purchase);
		Assert.Equal("Premium", Assert.Single(prizes).ID);
		Assert.Equal(1, Inv().GetItemCount(TileId.Premium));
	}

	[Fact]
	public void TaskIsClaimedOnce()
	{
		Harness.StartGame();
		// Exactly the first task's target of ten.
		Diamonds(10);
		Harness.Run("screen tasks", "tap tasks/Content/Task1/Claim");
		Assert.False(Active("tasks/Content/Task1/Claim"));
		Assert.True(Active("tasks/Content/Task1/Done"));
		// Opened again, the claimed task offers no claim; more diamonds change nothing.
		Diamonds(5);
		// Leaving for the worlds screen and coming back rebuilds the task screen from the saved
		// state.
		Harness.Run("screen worlds", "screen tasks", "frames 1");
		Assert.False(Active("tasks/Content/Task1/Claim"));
		Assert.True(Active("tasks/Content/Task1/Done"));
		// Fifteen diamonds are short of the second task's 20, so it offers Go rather than a claim.
		Assert.True(Active("tasks/Content/Task2/Go"));
		// Still one Score2x: the claimed reward is not paid again.
		Assert.Equal(1, Inv().GetItemCount(TileId.Score2x));
	}
}
