/*
 * Builds the store screen as a horizontal row of item panels read from the "store_data" CSV, then
 * fills in live prices from StoreKitListener. Start loads the data and prefabs, creates the panels
 * through Gold, and requests prices with a ten-second timeout. The price event, the failure event
 * or the timeout each end the wait and unsubscribe both handlers. Update drives the arrow
 * auto-scroll and the arrow visibility every frame. The back key leaves through ActionBack, and
 * PurchaseComplete closes the screen and notifies its parents by message.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class GoldStore : ScreenBase
{
	public UIGrid ScrollContent;
	public UIScrollView ScrollView;
	public UIScrollBar ScrollCtrl;
	public UISprite Scrim;
	public UISprite LeftArrow;
	public UISprite RightArrow;

	private GameObject _prefabGold;
	private GameObject _prefabCash;
	/// <summary>
	/// Holds one entry per panel made by Gold, in scroll order. Start sizes it to the CSV row
	/// count.
	/// </summary>
	private GameObject[] _panels;

	/// <summary>
	/// Index of the panel the arrows last scrolled to; ScrollCards keeps it between 0 and iMaxPanel
	/// - 1.
	/// </summary>
	private int iCurrentPanel;
	private int iMaxPanel;
	private int iPositionChest;
	private int iPositionPowerup;
	/// <summary>
	/// Seconds left before an unanswered price request counts as failed; zero means no request is
	/// pending.
	/// </summary>
	private float fMTXTimeout;
	private scCSV clStoreData;
	private bool bPurchaseInProgress;

	/// <summary>
	/// The scroll-bar value that auto-scroll moves toward, plus the per-panel step that also sets
	/// the scroll speed.
	/// </summary>
	private float fNavAutoScrollTarget;
	private float fNavAutoScrollStep;
	private bool bNavAutoScrollEnabled;

	void Start ()
	{
		clStoreData = new scCSV();
		clStoreData.LoadCSVFromResource("store_data", true);

		_prefabGold = (GameObject)Resources.Load("UI/Prefabs/Store Container Gold", typeof(GameObject));
		_prefabCash = (GameObject)Resources.Load("UI/Prefabs/Store Container", typeof(GameObject));
		// This array must exist before Gold runs, because Gold stores each new panel in it.
		_panels = new GameObject[clStoreData.Length()];

		Gold();
		Debug.Log("600000--------------------------------------------------------");

		if (StoreKitListener.IsImplemented()) {
			UIController.GetInstance().LoadMTX();
		}
		StoreKitListener.priceListSucceedsEvent += PricesReceivedEvent;
		StoreKitListener.priceListFailsEvent += PricesRequestFailed;
		fMTXTimeout = 10f;
		StoreKitListener.GetPrices();

		fNavAutoScrollTarget = ScrollView.horizontalScrollBar.value;
		InputCtrl.backPressedEvent += ActionBack;
		StoreKitListener.sCurrentTrackingScreen = "Shop";
	}

	public void Gold()
	{
		Debug.Log("GoldPanel...........--------------------------------------------------");

		// clear old panels
		List<Transform> children = new List<Transform>();
		// Children are copied to a list first, so they are not destroyed while the transform's
		// children are being enumerated.
		foreach (Transform child in ScrollContent.transform) {
			children.Add(child);
		}
		for (int i = 0; i < children.Count; i++) {
			Destroy(children[i].gameObject);
		}

		// The dim backdrop shows only while the game is paused.
		Scrim.enabled = UIController.GetInstance().InPause();
		ScrollContent.Reposition();
		ScrollView.ResetPosition();
		iMaxPanel = clStoreData.Length();

		int panelCount = 0;
		// Panels are made as cash items from the first seven CSV rows, whatever the row count.
		for (int row = 0; row < 7; row++) {
			_panels[panelCount] = AddCashItem(clStoreData.Get(row, "id"), clStoreData.Get(row, "localized_text"), clStoreData.Get(row, "preview_image"), clStoreData.Get(row, "banner_text"), clStoreData.GetFloat(row, "price"), clStoreData.GetFloat(row, "banner_value"), clStoreData.GetBool(row, "buy_once"), clStoreData.GetBool(row, "is_cave"));
			panelCount++;
		}
		// From here on iMaxPanel counts the panels actually made rather than the CSV rows.
		iMaxPanel = panelCount;

		// link neighbouring panels for joystick navigation
		for (int i = 0; i < iMaxPanel; i++) {
			// The end panels get no outward link, so navigation stops at the first and last panel.
			if (i > 0) {
				_panels[i].GetComponent<JoystickNav>().Left = _panels[i - 1].GetComponent<JoystickNav>();
			}
			if (i < iMaxPanel - 1) {
				_panels[i].GetComponent<JoystickNav>().Right = _panels[i + 1].GetComponent<JoystickNav>();
			}
		}

		// A pending request to open at a product is used once and then reset. A value of 1 scrolls
		// to the chest panel and 2 to the powerup panel. The bar value is the panel's fraction of
		// the row, so panel 3 of 7 gives 3 / 6 = 0.5.
		int product = scVars.iRepositionShopForProduct;
		if (product > 0) {
			scVars.iRepositionShopForProduct = 0;
			UIScrollBar scrollBar = (UIScrollBar)ScrollView.horizontalScrollBar;
			if (product == 1) {
				scrollBar.value = (float)iPositionChest / (float)(iMaxPanel - 1);
				iCurrentPanel = iPositionChest;
			} else if (product == 2) {
				scrollBar.value = (float)iPositionPowerup / (float)(iMaxPanel - 1);
				iCurrentPanel = iPositionPowerup;
			}
		}
		ScrollContent.repositionNow = true;
	}

	public override void OnNetworkError(string reason, Action callback)
	{
	}

	public void RefreshPrices()
	{
		Debug.Log("=============RefreshPrices=================");
		int premium = GameObject.Find("/Inventory").GetComponent<Inventory>().GetItemCount(TileId.Premium);
		// Panels without a StorePanelGold are skipped; every other panel gets the current premium
		// count.
		for (int i = 0; i < iMaxPanel; i++) {
			StorePanelGold panel = _panels[i].GetComponent<StorePanelGold>();
			if (panel != null) {
				panel.RefreshPrice(premium);
			}
		}
	}

	void Update ()
	{
		if (fMTXTimeout > 0f) {
			// Time.unscaledDeltaTime ignores Time.timeScale, so the timeout keeps counting while
			// game time is stopped.
			fMTXTimeout -= Time.unscaledDeltaTime;
			if (fMTXTimeout <= 0f) {
				PricesRequestFailed();
			}
		}
		// The arrows set an auto-scroll target; the bar moves toward it, eight cards a second.
		if (bNavAutoScrollEnabled) {
			UIProgressBar bar = ScrollView.horizontalScrollBar;
			bar.value = Mathf.MoveTowards(bar.value, fNavAutoScrollTarget, 8f * fNavAutoScrollStep * Time.unscaledDeltaTime);
			// Auto-scroll stops once the bar is within 0.001 of the target.
			bNavAutoScrollEnabled = Mathf.Abs(bar.value - fNavAutoScrollTarget) > 0.001f;
		}
		UpdateScrollButtons();
	}

	public void ScrollLeft()
	{
		ScrollCards(-1);
	}

	public void ScrollRight()
	{
		ScrollCards(1);
	}

	private void ScrollCards(int iDir)
	{
		iCurrentPanel += iDir;
		if (iCurrentPanel < 0) {
			iCurrentPanel = 0;
		} else if (iCurrentPanel >= iMaxPanel) {
			iCurrentPanel = iMaxPanel - 1;
		}

		bNavAutoScrollEnabled = true;
		// With 7 panels the step is 1/6, so panel 2 gives a target of about 0.333.
		fNavAutoScrollStep = 1f / (iMaxPanel - 1);
		fNavAutoScrollTarget = fNavAutoScrollStep * iCurrentPanel;
	}

	private GameObject AddGoldItem(string mtxId, string name, string file, string price, string quantity, string optional, string value, bool iscave, bool usequant)
	{
		GameObject item = NGUITools.AddChild(ScrollContent.gameObject, _prefabGold);
		item.GetComponent<StorePanelGold>().SetItem(mtxId, name, name + "_DESC", file, price, quantity, optional, value, iscave, usequant);
		return item;
	}

	private GameObject AddCashItem(string mtxId, string name, string file, string optional, float price, float quantity, bool singlePurchase, bool iscave)
	{
		GameObject item = NGUITools.AddChild(ScrollContent.gameObject, _prefabCash);
		StorePanel panel = item.GetComponent<StorePanel>();
		// The description key is the name key with "_DESC" appended.
		panel.SetItem(mtxId, name, name + "_DESC", file, optional, price, quantity, singlePurchase, iscave);
		return item;
	}

	public void ActionBack()
	{
		Debug.Log("-------------Finished--------------16--------");
		UIController.GetInstance().UnloadMTX();
		MoveBackward();
	}

	public void ActionOfferTapjoy()
	{
	}

	private void PricesReceivedEvent(Dictionary<string, string> list)
	{
		// The timeout is cancelled first so that Update cannot report a failure after a success.
		fMTXTimeout = 0f;
		UIController.GetInstance().UnloadMTX();
		StoreKitListener.priceListSucceedsEvent -= PricesReceivedEvent;
		StoreKitListener.priceListFailsEvent -= PricesRequestFailed;

		// A null price list makes the screen leave.
		if (list == null) {
			ActionBack();
			return;
		}

		foreach (string key in list.Keys) {
			for (int i = 0; i < iMaxPanel; i++) {
				StorePanel panel = _panels[i].GetComponent<StorePanel>();
				if (panel != null) {
					string productId = key;
					// Keys starting with "cave_", in any letter case, lose those five characters,
					// so "Cave_Gems" is offered as "Gems". Every key is passed to every panel.
					if (key.ToLowerInvariant().StartsWith("cave_")) {
						productId = key.Substring(5);
					}
					panel.SetPrice(productId, list[key]);
				}
			}
		}
	}

	private void PricesRequestFailed()
	{
		// Clearing the timeout keeps Update from calling this again. The panels keep whatever
		// price they already had.
		fMTXTimeout = 0f;
		StoreKitListener.priceListSucceedsEvent -= PricesReceivedEvent;
		StoreKitListener.priceListFailsEvent -= PricesRequestFailed;
		UIController.GetInstance().UnloadMTX();
	}

	private void CleanupAndMoveForward(string whereTo)
	{
		// Unsubscribing first keeps this screen from answering the back key or price events after
		// it moves on.
		InputCtrl.backPressedEvent -= ActionBack;
		RemoveStoreKitCallbacks();
		MoveForward(whereTo);
	}

	private void RemoveStoreKitCallbacks()
	{
		StoreKitListener.priceListSucceedsEvent -= PricesReceivedEvent;
		StoreKitListener.priceListFailsEvent -= PricesRequestFailed;
	}

	private void ForceExitStore(bool value)
	{
		ActionBack();
	}

	public void UpdateScrollButtons()
	{
		UIScrollBar scrollBar = (UIScrollBar)ScrollView.horizontalScrollBar;
		// Each arrow hides when the bar is within 0.05 of its end.
		LeftArrow.enabled = scrollBar.value > 0.05f;
		RightArrow.enabled = scrollBar.value < 0.95f;
	}

	void OnDestroy ()
	{
		InputCtrl.backPressedEvent -= ActionBack;
		RemoveStoreKitCallbacks();
	}

	public void ActionBuyExit()
	{
		// Exit counts as a failed purchase unless a purchase is in progress.
		if (!bPurchaseInProgress) {
			PurchaseComplete(false);
		}
	}

	private void PurchaseComplete(bool bResult)
	{
		if (bResult) {
			// A successful purchase clears the network-error popup flag.
			scVars.bNetworkErrorPopupVisible = false;
		}
		InputCtrl.PopWindowFocus(transform);
		gameObject.SetActive(false);
		// Closed is always sent; Cancelled is sent as well only on failure.
		SendMessageUpwards("OnBuyGoldPopupClosed", gameObject, SendMessageOptions.DontRequireReceiver);
		if (!bResult) {
			SendMessageUpwards("OnBuyGoldPopupCancelled", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
