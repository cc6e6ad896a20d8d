/*
 * Checks the store, the pay panel, the gold store popup and the video reward screen by opening
 * them through the harness, tapping their widgets and reading labels, sprites and colliders under
 * the UI root. Each test instance records logged lines that begin with Error from the point where
 * Open clears the list, and most tests end by asserting that none came. Static fields on scVars,
 * PayScript, StorePanel, PanelOffer and AndroidManager are set or read directly to steer and
 * observe the screens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Owns a gold store popup as HintPop and ScreenCharacter do, recording what reaches it.
/// </summary>
public class GoldPopupOwner : MonoBehaviour
{
	/// <summary>
	/// Entries are added in the order the popup's reports arrive, and the test expects closed then
	/// cancelled.
	/// </summary>
	public List<string> Got = new List<string>();

	/// <summary>
	/// These methods are private and not called in this file, so they are reached by name from the
	/// popup.
	/// </summary>
	void OnBuyGoldPopupClosed() { Got.Add("closed"); }
	void OnBuyGoldPopupCancelled() { Got.Add("cancelled"); }
}

public class StoreTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test starts with an empty list.
	/// </summary>
	readonly List<string> errors = new List<string>();

	public StoreTests()
	{
		// Unsubscribing in Dispose stops a finished test's instance from collecting lines logged
		// by later tests.
		Debug.Logged += Record;
	}

	public void Dispose()
	{
		Debug.Logged -= Record;
	}

	void Record(string line)
	{
		if (line.StartsWith("Error")) errors.Add(line);
	}

	static GameObject UI(string path) { return GameObject.Find("/UI Root/" + path); }
	static bool Active(string path)
	{
		// GameObject.Find skips inactive objects. Active therefore walks down from the UI root
		// with Transform.Find, which also finds hidden children, and then checks
		// activeInHierarchy.
		Transform t = GameObject.Find("/UI Root").transform.Find(path);
		return t != null && t.gameObject.activeInHierarchy;
	}
	static Inventory Inv { get { return GameObject.Find("/Inventory").GetComponent<Inventory>(); } }
	static string Text(string path) { return UI(path).GetComponent<UILabel>().text; }
	static string Grid(string card) { return "store/Scroll View/Grid/" + card; }

	// Errors are recorded from here on, on this screen.
	void Open(string screen)
	{
		Harness.StartGame();
		Harness.Run("screen " + screen);
		// Clearing after the screen switch leaves startup and the switch itself out of the check.
		errors.Clear();
		Harness.Run("frames 2");
	}

	[Fact]
	public void StoreTabsArrowsAndGoldCards()
	{
		Open("store");
		Assert.Contains(Grid("Gold_Small/Sprite - Buy/Label - Price: ¥6"), Harness.Run("show"));
		// The left arrow's sprite is hidden on the first page and shown once the grid has scrolled
		// right.
		Assert.False(UI("store/Left").GetComponent<UISprite>().enabled);
		Harness.Run("tap store/Right", "frames 10");
		Assert.True(UI("store/Left").GetComponent<UISprite>().enabled);

		Harness.Run("tap store/Tabs/Prop1");
		string shown = Harness.Run("show");
		Assert.Contains(Grid("Dynamites/Buy/Price: 10"), shown);
		Assert.DoesNotContain("Gold_Small", shown);

		// Short of gold: nothing bought, back on the cash tab.
		Harness.Run("tap " + Grid("Dynamites/Buy"));
		Assert.Contains("Gold_Small", Harness.Run("show"));
		Assert.Equal(0, Inv.GetItemCount(TileId.Dynamite));

		Inv.AddItem(TileId.Premium, 25);
		Harness.Run("tap store/Tabs/Prop1", "tap " + Grid("Dynamites/Buy"));
		// Dynamites cost 10 gold for three, so 25 gold leaves 15.
		Assert.Equal(3, Inv.GetItemCount(TileId.Dynamite));
		Assert.Equal(15, Inv.GetItemCount(TileId.Premium));
		Assert.Equal(0.5f, UI(Grid("Chest_Small/Buy")).GetComponent<UISprite>().alpha);
		Assert.Equal(1f, UI(Grid("Freezes/Buy")).GetComponent<UISprite>().alpha);

		Assert.Empty(errors);
		Harness.Run("tap store/Back");
		Assert.Equal("worlds", UIController.GetInstance().CurrentScreen.name);

		// Opened for the powerup card: the items tab, at the dynamite card.
		scVars.iRepositionShopForProduct = 2;
		Harness.Run("screen store");
		Assert.Contains(Grid("Dynamites/Buy/Price: 10"), Harness.Run("show"));
		Assert.Equal(4f / 7f, UI("store/Scroll Bar").GetComponent<UIScrollBar>().value, 3);
		Assert.Equal(0, scVars.iRepositionShopForProduct);
		Harness.Run("frames 5");
		Assert.Empty(errors);
	}

	[Fact]
	public void PayPanelSendsTheItemAndIsRefused()
	{
		Open("store");
		AndroidManager.Requests.Clear();
		Harness.Run("tap " + Grid("Gold_Medium/Sprite - Buy"));
		// Tapping the card records its item number, 2, in payNumb before any payment button is
		// pressed.
		Assert.Equal(2, scVars.payNumb);
		Harness.Run("tap PayPanel/jinlipay", "tap PayPanel/smspay", "frames 5");
		// Each payment button sends a request carrying that item number, and no gold arrives while
		// the requests go unanswered.
		Assert.Equal(new int[] { 2, 2 }, AndroidManager.Requests);
		Assert.Equal(0, Inv.GetItemCount(TileId.Premium));
		Harness.Run("tap PayPanel/closebtn");
		Assert.Null(UI("PayPanel"));
		// Closing the panel sets payNumb to -10.
		Assert.Equal(-10, scVars.payNumb);

		// Back closes the panel, not the store; so does the close flag.
		Harness.Run("tap " + Grid("Stamina/Sprite - Buy"), "key Back");
		Assert.Null(UI("PayPanel"));
		Assert.Equal("store", UIController.GetInstance().CurrentScreen.name);
		Harness.Run("tap " + Grid("Stamina/Sprite - Buy"));
		// The static close flag removes the open panel within the next frames, so the VIP card can
		// then open a fresh one and set payNumb to 1.
		PayScript.isClosePayPanel = true;
		Harness.Run("frames 2", "tap " + Grid("VIP/Sprite - Buy"));
		Assert.NotNull(UI("PayPanel"));
		Assert.Equal(1, scVars.payNumb);
		Assert.Empty(errors);
	}

	[Fact]
	public void GoldStorePopupReportsToItsOwner()
	{
		Open("store");
		GameObject owner = new GameObject("Owner");
		owner.transform.parent = GameObject.Find("/UI Root").transform;
		GoldPopupOwner record = owner.AddComponent<GoldPopupOwner>();
		BuyGoldPopup popup = new GameObject("Popup").AddComponent<BuyGoldPopup>();
		// The popup sits under an owner beneath the UI root, the same arrangement HintPop and
		// ScreenCharacter use, so the owner receives its reports.
		popup.transform.parent = owner.transform;

		popup.ShowBuyGoldPopup();
		Harness.Run("frames 2");
		Assert.Contains("Owner/Popup/goldstore(Clone)/Scroll View/Grid/Gift_Starter/Sprite - Buy/Label - Price: ¥1", Harness.Run("show"));
		Harness.Run("tap Owner/Popup/goldstore(Clone)/Right", "frames 10");
		Assert.True(UI("Owner/Popup/goldstore(Clone)/Left").GetComponent<UISprite>().enabled);
		// Back reports closed and then cancelled, hides the gold store without destroying it, and
		// leaves the store screen current.
		Harness.Run("tap Owner/Popup/goldstore(Clone)/Back");
		Assert.Equal(new string[] { "closed", "cancelled" }, record.Got);
		Assert.False(Active("Owner/Popup/goldstore(Clone)"));
		Assert.Equal("store", UIController.GetInstance().CurrentScreen.name);

		// Showing the popup again reactivates the same hidden clone.
		popup.ShowBuyGoldPopup();
		Harness.Run("frames 1");
		Assert.True(Active("Owner/Popup/goldstore(Clone)"));
		Assert.Empty(errors);
	}

	[Fact]
	public void VideoRewardsFollowTheAdServiceAnswers()
	{
		Open("video");
		// The Default label ends with the number of views left, 5 here. Each finished video takes
		// one, so after the chest and gold views vCur is 3.
		Assert.EndsWith("5", Text("video/Default"));
		Harness.Run("tap video/Chest");
		Assert.True(Active("video/Loading"));
		// A finished video grants the chest offer's reward: one reward token, shown in the Chests
		// label.
		Harness.Run("send video VideoEventComplete CLOSE_FINISHED");
		Assert.True(Active("video/GotChest"));
		Assert.Equal(1, Inv.GetItemCount(TileId.Token_Reward));
		Assert.Equal("1", Text("video/Chests"));

		Harness.Run("tap video/Gold");
		Harness.Run("send video VideoEventComplete CLOSE_FINISHED");
		Assert.Equal("1", Text("video/Premium"));
		Assert.Equal(3, PlayerPrefs.GetInt("vCur"));

		Harness.Run("tap video/Gold");
		// An aborted video shows its message and costs no view, so vCur stays 3.
		Harness.Run("send video VideoEventComplete CLOSE_ABORTED");
		Assert.True(Active("video/Aborted"));
		Harness.Run("send video VideoEventIsAvailable false");
		Assert.True(Active("video/NoVideo"));
		Assert.Equal(3, PlayerPrefs.GetInt("vCur"));
		// The offer button has the offers checked 4 s later, with no message due then.
		int asked = PanelOffer.Asked;
		// PanelOffer.Asked counts the offer checks, and there is exactly one more after 150
		// frames.
		Harness.Run("tap video/OfferBtn", "frames 150");
		Assert.Equal(asked + 1, PanelOffer.Asked);

		Assert.Empty(errors);
		Harness.Run("tap video/Back");
		Assert.Equal("worlds", UIController.GetInstance().CurrentScreen.name);
	}

	[Fact]
	public void VideoViewsRefillOneAnIntervalAndOtherwiseWait()
	{
		Harness.StartGame();
		errors.Clear();
		PlayerPrefs.SetInt("vCur", 0);
		// vTim holds a DateTime in ToBinary form. Setting it 2.5 intervals ago, with no views
		// left, refills two views, one for each whole interval.
		PlayerPrefs.SetString("vTim", DateTime.Now.AddSeconds(-2.5 * scVars.iVideoViewTimer).ToBinary().ToString());
		Harness.Run("screen video", "frames 2");
		Assert.Equal(2, PlayerPrefs.GetInt("vCur"));
		Assert.EndsWith("2", Text("video/Default"));

		// None left: the wait message instead of the video buttons.
		PlayerPrefs.SetInt("vCur", 0);
		// With the time set to now and no views left, no interval has passed, so the timer shows
		// in place of the video buttons.
		PlayerPrefs.SetString("vTim", DateTime.Now.ToBinary().ToString());
		Harness.Run("screen video", "frames 2");
		Assert.True(Active("video/Timer"));
		Assert.False(Active("video/Chest"));
		Assert.Empty(errors);
	}

	[Fact]
	public void VipCardShowsBoughtAndTakesNoTouch()
	{
		Open("store");
		Assert.Equal("¥30", Text(Grid("VIP/Sprite - Buy/Label - Price")));
		PlayerPrefs.SetInt("StaminaMax", 123);
		// With StorePanel.getVip set, the next frame marks the VIP card as bought, and a tap on it
		// opens no pay panel.
		StorePanel.getVip = true;
		Harness.Run("frames 1", "tap " + Grid("VIP/Sprite - Buy"));
		Assert.Equal("已购买", Text(Grid("VIP/Sprite - Buy/Label - Price")));
		Assert.Null(UI("PayPanel"));

		// A new cash tab keeps it bought.
		Harness.Run("tap store/Tabs/Prop1", "tap store/Tabs/Gold1");
		// The bought card's collider is turned off, which is why it takes no touch.
		Assert.False(UI(Grid("VIP/Sprite - Buy")).GetComponent<BoxCollider>().enabled);
		Assert.Empty(errors);
	}
}
