/*
 * Builds a horizontally scrolling store from rows of the store_data CSV, with two tabs: Gold()
 * fills the grid with cards from rows 0–7 made by AddCashItem, and Prop() fills it with cards from
 * rows 9–16 made by AddGoldItem. Each tab switch destroys the current cards, refills _panels from
 * index 0, links the cards' JoystickNav neighbours, and may scroll to a card requested through
 * scVars.iRepositionShopForProduct. Start also asks StoreKitListener for prices. The first reply,
 * or a 10-second timeout, removes those subscriptions, and a received list is pushed into every
 * StorePanel card.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class ScreenStore : ScreenBase
{
	public UIGrid ScrollContent;
	public UIScrollView ScrollView;
	public UIScrollBar ScrollCtrl;
	public UISprite Scrim;
	public UISprite LeftArrow;
	public UISprite RightArrow;
	public JoystickNav navBack;

	/// <summary>
	/// Prefab for the cards Prop() builds through AddGoldItem; _prefabCash is used by Gold()
	/// through AddCashItem.
	/// </summary>
	private GameObject _prefabGold;
	private GameObject _prefabCash;
	/// <summary>
	/// Sized to the CSV row count in Start, but only indices below iMaxPanel hold cards from the
	/// latest Gold() or Prop() call.
	/// </summary>
	private GameObject[] _panels;
	/// <summary>
	/// Index of the card the arrows treat as current, clamped to 0..iMaxPanel-1 by ScrollCards.
	/// </summary>
	private int iCurrentPanel;
	private int iMaxPanel;
	/// <summary>
	/// Card indices of the Chest_Small and Dynamites rows, recorded by Prop() and used when a
	/// reposition request of 1 or 2 is handled.
	/// </summary>
	private int iPositionChest;
	private int iPositionPowerup;
	/// <summary>
	/// Seconds left to wait for a price reply; either price callback sets it to zero, and Update
	/// calls PricesRequestFailed when it runs out.
	/// </summary>
	private float fMTXTimeout;

	private scCSV clStoreData;


	public GameObject gold1Btn;
	public GameObject gold2Btn;
	public GameObject prop1Btn;
	public GameObject prop2Btn;

	/// <summary>
	/// Set by ActionStaminaStore so that repeated taps move forward only once.
	/// </summary>
	private bool bLockInput;


	void Start()
	{
		Debug.Log("ScreenStore----------------------------------------------isloading-------------------------");
		clStoreData = new scCSV();
		clStoreData.LoadCSVFromResource("store_data", true);
		_prefabGold = (GameObject)Resources.Load("UI/Prefabs/Store Container Gold", typeof(GameObject));
		_prefabCash = (GameObject)Resources.Load("UI/Prefabs/Store Container", typeof(GameObject));

		_panels = new GameObject[clStoreData.Length()];

		// A request for the chest or powerup card waits for the items tab, which holds them.
		int iReposition = scVars.iRepositionShopForProduct;
		// Gold() also reads and consumes this request, so it is cleared first to build the default
		// tab without scrolling, then restored for Prop().
		scVars.iRepositionShopForProduct = 0;
		Gold();
		if (0 < iReposition) {
			scVars.iRepositionShopForProduct = iReposition;
			Prop();
		}
		Debug.Log("500000--------------------------------------------------------");
		// The MTX indicator is hidden again by both price callbacks.
		if (StoreKitListener.IsImplemented()) {
			UIController.GetInstance().LoadMTX();
		}
		// These static subscriptions are removed on the first reply, on timeout, when leaving
		// forward, and in OnDestroy.
		StoreKitListener.priceListSucceedsEvent += PricesReceivedEvent;
		StoreKitListener.priceListFailsEvent += PricesRequestFailed;
		fMTXTimeout = 10f;
		StoreKitListener.GetPrices();
		fNavAutoScrollTarget = ScrollView.horizontalScrollBar.value;

		InputCtrl.backPressedEvent += ActionBack;
		StoreKitListener.sCurrentTrackingScreen = "Shop";

		Debug.Log(_panels[1]+"----------------------------------------------isloading-------------------------");
		SetVIPButtonClose();
	}

	/// <summary>
	/// Shows the VIP card's buy button as already bought when that card is active and the
	/// StaminaMax pref equals 123. It disables the collider, dims the button to 70% alpha and
	/// replaces the price label text. Requires vipPanel, which Gold() sets.
	/// </summary>
	void SetVIPButtonClose(){
		if (vipPanel.activeSelf && PlayerPrefs.GetInt("StaminaMax") == 123)
		{
			buyVIP = vipPanel.transform.Find("Sprite - Buy");
			Debug.Log (buyVIP + "----------------------------------------------isloading-------------------------");
			buyVIP.GetComponent<BoxCollider>().enabled =false;
			buyVIP.GetComponent<UISprite>().alpha=0.7f;
			vipLabel = buyVIP.transform.Find("Label - Price");
			vipLabel.GetComponent<UILabel>().text="已购买";
		}
	}

	public void Gold(){
		Debug.Log ("Gold...........--------------------------------------------------");
		List<Transform> kidsTos = new List<Transform>();
		foreach (Transform kid in ScrollContent.transform)
		{
			kidsTos.Add(kid);
		}
		for (int i1 = 0; i1 < kidsTos.Count; ++i1)
		{
			Destroy (kidsTos[i1].gameObject);
		}
		Scrim.enabled = UIController.GetInstance().InPause();
		ScrollContent.Reposition();
		ScrollView.ResetPosition();
		// Showing gold2Btn and prop1Btn and hiding gold1Btn and prop2Btn marks this tab as
		// selected; Prop() sets the opposite.
		gold1Btn.SetActive (false);
		prop2Btn.SetActive (false);
		gold2Btn.SetActive (true);
		prop1Btn.SetActive (true);
		iMaxPanel = clStoreData.Length();
		int iCount;
		int iLast= 0;
		// Always builds eight cards from rows 0 to 7, so store_data needs at least eight rows; the
		// card at index 1 is kept as vipPanel.
		for (iCount = 0; iCount < 8; ++iCount)
		{
			_panels[iLast] = AddCashItem(clStoreData.Get(iCount, "id"),clStoreData.Get(iCount, "localized_text"),clStoreData.Get(iCount, "preview_image"),
				clStoreData.Get(iCount, "banner_text"),clStoreData.GetFloat(iCount, "price"),clStoreData.GetFloat(iCount, "banner_value"),clStoreData.GetBool(iCount, "buy_once"),clStoreData.GetBool(iCount, "is_cave"));

			if (iLast == 1) {
				vipPanel = _panels[iLast];
			}

			iLast++;
		}

		SetVIPButtonClose();
		// iMaxPanel now counts the built cards (8) rather than the CSV rows.
		iMaxPanel = iLast;
		// The back control points down to the first card, and every card points up to it.
		// Neighbours link left and right, with no wrap at either end.
		navBack.Down = _panels[0].GetComponent<JoystickNav>();
		for (int i = 0; i < iMaxPanel; ++i)
		{
			_panels[i].GetComponent<JoystickNav>().Up = navBack;
			if (0 < i) _panels[i].GetComponent<JoystickNav>().Left = _panels[i-1].GetComponent<JoystickNav>();
			if (iMaxPanel-1 > i) _panels[i].GetComponent<JoystickNav>().Right = _panels[i+1].GetComponent<JoystickNav>();
		}		
		// A request of 1 scrolls to the chest card and 2 to the powerup card, setting the bar to
		// index/(count-1). For example, index 3 of 8 cards gives 3/7 ≈ 0.43. Any other positive
		// value is consumed without scrolling.
		int iReposition = scVars.iRepositionShopForProduct;
		if (0 < iReposition)
		{
			scVars.iRepositionShopForProduct = 0;
			UIScrollBar hscroll = (UIScrollBar)ScrollView.horizontalScrollBar;
			if (1 == iReposition)
			{
				hscroll.value = (float)iPositionChest / (float)(iMaxPanel-1);
				iCurrentPanel = iPositionChest;
			} else if (2 == iReposition) {
				hscroll.value = (float)iPositionPowerup / (float)(iMaxPanel-1);
				iCurrentPanel = iPositionPowerup;
			}
		}
		// Asks the grid to lay out the new cards on its next update.
		ScrollContent.repositionNow = true;
	}

	public void Prop() {
		Debug.Log ("Prop...........--------------------------------------------------");
		List<Transform> kidsTos = new List<Transform>();
		foreach (Transform kid in ScrollContent.transform)
		{
			kidsTos.Add(kid);
		}
		for (int i1 = 0; i1 < kidsTos.Count; ++i1)
		{
			Destroy(kidsTos[i1].gameObject);
		}
		Scrim.enabled = UIController.GetInstance().InPause();
		ScrollView.ResetPosition();

		gold1Btn.SetActive (true);
		prop2Btn.SetActive (true);
		gold2Btn.SetActive (false);
		prop1Btn.SetActive (false);


		iMaxPanel = clStoreData.Length();
		int iNew;
		int iLast = 0;
		// Builds eight cards from rows 9 to 16; row 8 is read by neither tab. Price and quantity
		// are passed as raw strings here.
		for (iNew = 9; iNew < 17; ++iNew) {
			_panels [iLast] = AddGoldItem (clStoreData.Get (iNew, "id"), clStoreData.Get (iNew, "localized_text"), clStoreData.Get (iNew, "preview_image"), clStoreData.Get (iNew, "price"), clStoreData.Get (iNew, "quantity"), clStoreData.Get (iNew, "banner_text"), clStoreData.Get (iNew, "banner_value"), clStoreData.GetBool (iNew, "is_cave"),clStoreData.GetBool (iNew, "use_quant"));
			// If an id appears twice, only its last row's index is kept.
			if ("Chest_Small" == clStoreData.Get (iNew, "id")) {
				iPositionChest = iLast;
			} else if ("Dynamites" == clStoreData.Get (iNew, "id")) {
				iPositionPowerup = iLast;
			}
			iLast++;
		}
		iMaxPanel = iLast;

		navBack.Down = _panels[0].GetComponent<JoystickNav>();
		for (int i = 0; i < iMaxPanel; ++i)
		{
			_panels[i].GetComponent<JoystickNav>().Up = navBack;
			if (0 < i) _panels[i].GetComponent<JoystickNav>().Left = _panels[i-1].GetComponent<JoystickNav>();
			if (iMaxPanel-1 > i) _panels[i].GetComponent<JoystickNav>().Right = _panels[i+1].GetComponent<JoystickNav>();
		}
		int iReposition = scVars.iRepositionShopForProduct;
		if (0 < iReposition)
		{
			scVars.iRepositionShopForProduct = 0;
			UIScrollBar hscroll = (UIScrollBar)ScrollView.horizontalScrollBar;
			if (1 == iReposition)
			{
				hscroll.value = (float)iPositionChest / (float)(iMaxPanel-1);
				iCurrentPanel = iPositionChest;
			} else if (2 == iReposition) {
				hscroll.value = (float)iPositionPowerup / (float)(iMaxPanel-1);
				iCurrentPanel = iPositionPowerup;
			}
		}
		ScrollContent.repositionNow = true;
	}


	public override void OnNetworkError(string reason, System.Action callback)
	{
	}

	/// <summary>
	/// Passes the player's current Premium item count to every card that has a StorePanelGold;
	/// other cards are skipped.
	/// </summary>
	public void RefreshPrices()
	{
		Debug.Log("=====================RefreshPrices=================");

		Inventory scInv = GameObject.Find("/Inventory").GetComponent<Inventory>();
		int iGoldAmount = scInv.GetItemCount(TileId.Premium);

		StorePanelGold sPanel;
		for (int i = 0; i < iMaxPanel; ++i)
		{
			sPanel = _panels[i].GetComponent<StorePanelGold>();
			if (null != sPanel)
			{
				sPanel.RefreshPrice(iGoldAmount);
			}
		}
	}

	void Update()
	{
		// The timeout uses unscaled time, so it still expires while the game is paused.
		if (0 < fMTXTimeout)
		{
			fMTXTimeout -= Time.unscaledDeltaTime;
			if (0 >= fMTXTimeout)
			{
				PricesRequestFailed();
			}
		}

		// StorePanel.getVip is a static flag; when it is set, the VIP card is rechecked once and
		// the flag is cleared.
		if (StorePanel.getVip) {
			SetVIPButtonClose ();
			StorePanel.getVip = false;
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

	/// <summary>
	/// Moves the current index by iDir, clamped to the card range, and points the back control down
	/// at that card. It then targets index/(count-1); with 8 cards the step is 1/7, so card 2
	/// targets about 0.286.
	/// </summary>
	private void ScrollCards(int iDir)
	{
		iCurrentPanel += iDir;
		if (0 > iCurrentPanel) iCurrentPanel = 0;
		else if (iMaxPanel <= iCurrentPanel) iCurrentPanel = iMaxPanel-1;

		navBack.Down = _panels[iCurrentPanel].GetComponent<JoystickNav>();
		JoystickNav nav = _panels[iCurrentPanel].GetComponent<JoystickNav>();

		bNavAutoScrollEnabled = true;
		fNavAutoScrollStep = 1f / (iMaxPanel-1);
		fNavAutoScrollTarget = fNavAutoScrollStep * iCurrentPanel;
	}

	/// <summary>
	/// Adds a gold-prefab card under the grid and fills its StorePanelGold; the description key is
	/// the name with _DESC appended.
	/// </summary>
	GameObject AddGoldItem(string mtxId, string name, string file, string price, string quantity, string optional, string value,bool iscave,bool usequant) {
		GameObject panel = NGUITools.AddChild(ScrollContent.gameObject, _prefabGold);
			panel.GetComponent<StorePanelGold>().SetItem(
				mtxId,
				name,name+"_DESC",
				file,
				price,quantity,
				optional,value,
				iscave,usequant);
		
		return panel;
	}

	GameObject AddCashItem(string mtxId, string name, string file, string optional,float price,float quantity,bool singlePurchase, bool iscave) {
		GameObject panel = NGUITools.AddChild(ScrollContent.gameObject, _prefabCash);
		StorePanel item = panel.GetComponent<StorePanel>();

		item.SetItem(mtxId, name,name+"_DESC", file, optional,price,quantity, singlePurchase,iscave);
		return panel;
	}

	/// <summary>
	/// If Continue._isShowClose is set, goes to the level screen and clears the flag. If the store
	/// was opened as a second shop, resets the HUD and Continue flags and destroys this object with
	/// no screen transition. Otherwise hides the MTX indicator and goes back.
	/// </summary>
	public void ActionBack()
	{
		if (Continue._isShowClose) {
			MoveForward("level");
			Continue._isShowClose = false;
			Debug.Log("-------------Finished---------------999999-----------");
		} else if (ScreenHUD.isSecondShop) {
			ScreenHUD.isSecondShop = false;
			ScreenHUD.isHUDShow = true;
			ScreenHUD.isHUDShow_1 = false;
			Continue._isShow = true;
			Debug.Log("-------------isSecondShop---------------999999-----------");
			UIController.isFirstVip = true;
			Destroy(this.gameObject);
		} else {
			UIController.GetInstance().UnloadMTX();
			MoveBackward();
		}
	}

	public void ActionStaminaStore()
	{
		if (!bLockInput)
		{
			bLockInput = true;
			CleanupAndMoveForward("stamina");
		}
	}

	public void ActionVideoGold()
	{
		MoveForward("video");
	}

	public void ActionVideoChest()
	{
		MoveForward("video");
	}

	public void ActionOffer()
	{
		MoveForward("video");
	}

	public void ActionOfferTapjoy()
	{
	}

	/// <summary>
	/// For each key, every StorePanel card gets SetPrice; a leading cave_ prefix, matched without
	/// regard to case, is cut off first, so cave_X and X both set X. A null list leaves the store
	/// through ActionBack.
	/// </summary>
	void PricesReceivedEvent(Dictionary<string,string> list)
	{
		fMTXTimeout = 0f;
		UIController.GetInstance().UnloadMTX();
		StoreKitListener.priceListSucceedsEvent -= PricesReceivedEvent;
		StoreKitListener.priceListFailsEvent -= PricesRequestFailed;

		if (null != list)
		{
			var enumer = list.Keys.GetEnumerator();
			while (enumer.MoveNext())
			{
				for (int i = 0; i < iMaxPanel; ++i)
				{
					StorePanel sPanel = _panels[i].GetComponent<StorePanel>();
					if (null != sPanel)
					{
						string sKey = enumer.Current;
						if (enumer.Current.ToLowerInvariant().StartsWith("cave_")) {
							sKey = enumer.Current.Substring(5);
						}
						sPanel.SetPrice(sKey, list[enumer.Current]);
					}
				}
			}
		}
		else
		{
			ActionBack();
		}
	}

	/// <summary>
	/// Stops waiting and hides the MTX indicator without calling SetPrice on any card.
	/// </summary>
	void PricesRequestFailed()
	{
		fMTXTimeout = 0f;
		StoreKitListener.priceListSucceedsEvent -= PricesReceivedEvent;
		StoreKitListener.priceListFailsEvent -= PricesRequestFailed;
		UIController.GetInstance().UnloadMTX();
	}

	/// <summary>
	/// Unhooks the back button and price callbacks before leaving, so this screen stops responding
	/// to them.
	/// </summary>
	private void CleanupAndMoveForward(string whereTo)
	{
		InputCtrl.backPressedEvent -= ActionBack;
		RemoveStoreKitCallbacks();

		MoveForward(whereTo);
	}

	private void RemoveStoreKitCallbacks()
	{
		StoreKitListener.priceListSucceedsEvent -= PricesReceivedEvent;
		StoreKitListener.priceListFailsEvent -= PricesRequestFailed;
	}

	/// <summary>
	/// The bool argument is ignored; any call leaves the store through ActionBack.
	/// </summary>
	private void ForceExitStore(bool value)
	{
		ActionBack();
	}

	public UnityEngine.GameObject GenPopup;
	private Transform buyVIP;
	private Transform vipLabel;
	private GameObject vipPanel;



	float fNavAutoScrollTarget;
	float fNavAutoScrollStep;
	bool bNavAutoScrollEnabled;

	/// <summary>
	/// Each arrow is hidden within 0.05 of its end of the bar.
	/// </summary>
	public void UpdateScrollButtons()
	{
		UIScrollBar bar = (UIScrollBar)ScrollView.horizontalScrollBar;
		LeftArrow.enabled = (bar.value > 0.05f);
		RightArrow.enabled = (bar.value < 0.95f);
	}

	/// <summary>
	/// Removes the static subscriptions so that a destroyed screen is not called back.
	/// </summary>
	void OnDestroy()
	{
		InputCtrl.backPressedEvent -= ActionBack;
		RemoveStoreKitCallbacks();
	}
}
