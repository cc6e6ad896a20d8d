/*
 * Runs the in-level hint screen. The red and blue buttons use a dynamite or freeze powerup from
 * the inventory. When none is left, a buy panel opens that trades premium currency for a pack, or
 * opens the buy-gold popup if there is too little. Game time is paused while the buy panel is
 * open. Messages named OnBuyGoldPopupClosed, OnBuyGoldPopupCancelled and OnBuyGoldPopupFailed
 * reopen or close the panel. The back key closes the hint and asks AndroidManager to show an ad.
 */
using UnityEngine;

public sealed class HintPop : MonoBehaviour
{
	public BuyGoldPopup scBuyConnect;
	public GameObject goBuyPowerupPanel;
	public GameObject goBuyIconDynamite;
	public GameObject goBuyIconFreeze;
	public GameObject goBuyIconScore;
	public GameObject goBuyIconSpy;
	public GameObject goBuyIconGold;
	public UILabel lbBuyPowerupMessage;
	public GameObject goBuyButtonUseGold;
	public UILabel lbBuyButtonUseGold;
	public GameObject goBuyButtonBuyGold;
	public VFX_ResetTweens rtDynamite;
	public VFX_ResetTweens rtFreeze;
	public VFX_ResetTweens rtSpyglass;
	public VFX_ResetTweens rtScore;
	public GameObject goPowerupYesbutton;
	public GameObject goPowerupNoButton;
	public GameObject goPowerupZalnotiaButton;

	/// <summary>
	/// Found in Start; the buy panel uses it for the premium check and for the purchase itself.
	/// </summary>
	private Inventory InventoryConnect;
	/// <summary>
	/// Set while the buy-gold popup is open.
	/// </summary>
	private bool bPopupIsActive;

	public UILabel Message;
	public UILabel Title;
	public UILabel PowerupBlueLabel;
	public UILabel PowerupRedLabel;

	private string _purchaseItem;
	/// <summary>
	/// Set by NoPowerUpInInventory; ActionYesPowerup reads it to choose between buying the powerup
	/// and opening the buy-gold popup.
	/// </summary>
	private bool bInsufficientGold;
	private TileId iPowerupToPurchase;
	private int iPowerupPrice;
	private int iPowerupQuantity;
	/// <summary>
	/// The last arguments given to NoPowerUpInInventory, kept so the panel can be rebuilt after the
	/// buy-gold popup closes.
	/// </summary>
	private string sLastNoPowerupMessage = string.Empty;
	private string sLastNoPowerupItem = string.Empty;

	public delegate void GenPopCallback(bool value);

	void Start ()
	{
		RefreshPowerUpsLabels();
		InputCtrl.backPressedEvent += ActionBack;
		InventoryConnect = GameObject.Find("/Inventory").GetComponent<Inventory>();
	}

	private void RefreshPowerUpsLabels()
	{
		Inventory inventory = GameObject.Find("/Inventory").GetComponent<Inventory>();
		// Blue shows the freeze (StopTime) count and red shows the dynamite count.
		PowerupBlueLabel.text = inventory.GetItemCount(TileId.StopTime).ToString();
		PowerupRedLabel.text = inventory.GetItemCount(TileId.Dynamite).ToString();
	}

	private void ActionNo()
	{
		// Back and every way out of the buy panel come here: time runs again.
		Controller.GetInstance().ResumeTime();
		UIController.GetInstance().UnloadHint();
	}

	private void ActionBack()
	{
		Debug.Log("======================tuichu-----------------------2-------------");
		ActionNo();
		UIController.GetInstance().UnloadHint();
		AndroidManager.GetInstance().ShowAD();
	}

	private void ActionPowerupRed()
	{
		// With at least one dynamite, it is used at once and the hint closes; otherwise the buy
		// panel opens.
		if (GameObject.Find("/Inventory").GetComponent<Inventory>().GetItemCount(TileId.Dynamite) > 0) {
			GameController.GetInstance().GetPlayer().TriggerPowerup(TileId.Dynamite);
			UIController.GetInstance().UnloadHint();
		} else {
			Debug.Log("=====================ActionPowerupRed----------------2-------------");
			NoPowerUpInInventory("STR_NO_POWER_UP_DYNAMITE", "Dynamites");
		}
	}

	private void ActionPowerupBlue()
	{
		if (GameObject.Find("/Inventory").GetComponent<Inventory>().GetItemCount(TileId.StopTime) > 0) {
			GameController.GetInstance().GetPlayer().TriggerPowerup(TileId.StopTime);
			UIController.GetInstance().UnloadHint();
		} else {
			Debug.Log("=====================ActionPowerupBlue----------------2-------------");
			NoPowerUpInInventory("STR_NO_POWER_UP_FREEZE", "Freezes");
		}
	}

	private void ActionPowerupRestart()
	{
		Controller.GetInstance().RestartLevel();
		UIController.GetInstance().UnloadHint();
	}

	private void NoPowerUpInInventory(string text, string item)
	{
		sLastNoPowerupMessage = text;
		sLastNoPowerupItem = item;
		// Time stays paused until ActionYesPowerup, ActionNoPowerup or ActionBack resumes it.
		Controller.GetInstance().PauseTime();

		scCSV storeData = new scCSV();
		storeData.LoadCSVFromResource("store_data", true);
		// The last row whose id equals item wins. If no row matches, row 0's price and quantity
		// are used.
		int row = 0;
		for (int i = 0; i < storeData.Length(); i++) {
			string id = storeData.Get(i, "id");
			if (id == item) {
				row = i;
			}
		}
		iPowerupPrice = storeData.GetInt(row, "price");
		iPowerupQuantity = storeData.GetInt(row, "quantity");

		goBuyIconDynamite.SetActive(false);
		goBuyIconFreeze.SetActive(false);
		goBuyIconScore.SetActive(false);
		goBuyIconSpy.SetActive(false);
		goBuyIconGold.SetActive(false);

		// Any item other than the three named ones is treated as freeze.
		if ("Dynamites" == item) {
			goBuyIconDynamite.SetActive(true);
			iPowerupToPurchase = TileId.Dynamite;
		} else if ("ScoreX2s" == item) {
			goBuyIconScore.SetActive(true);
			iPowerupToPurchase = TileId.Score2x;
		} else if ("FreeFloats" == item) {
			goBuyIconSpy.SetActive(true);
			iPowerupToPurchase = TileId.FreeFloat;
		} else {
			goBuyIconFreeze.SetActive(true);
			iPowerupToPurchase = TileId.StopTime;
		}

		// The price is compared with the premium count. For example, a price of 50 with 30 premium
		// shows the buy-gold button instead of the price button.
		bInsufficientGold = iPowerupPrice > InventoryConnect.GetItemCount(TileId.Premium);
		if (bInsufficientGold) {
			goPowerupYesbutton.SetActive(true);
			goPowerupNoButton.SetActive(true);
			goPowerupZalnotiaButton.SetActive(false);
			goBuyIconGold.SetActive(true);
			lbBuyPowerupMessage.text = Localization.Get("STR_MISC_BUY_IN_GAME");
			goBuyButtonUseGold.SetActive(false);
			goBuyButtonBuyGold.SetActive(true);
		} else {
			// The localized text takes the pack quantity as its {0} argument.
			lbBuyPowerupMessage.text = string.Format(Localization.Get(text), storeData.Get(row, "quantity"));
			goBuyButtonUseGold.SetActive(true);
			goBuyButtonBuyGold.SetActive(false);
			lbBuyButtonUseGold.text = iPowerupPrice.ToString();
		}
		goBuyPowerupPanel.SetActive(true);
	}

	/// <summary>
	/// Rebuilds the panel from the remembered arguments, reading the store data and the premium
	/// count again.
	/// </summary>
	private void NoPowerUpInInventory()
	{
		NoPowerUpInInventory(sLastNoPowerupMessage, sLastNoPowerupItem);
	}

	public void ActionYesPowerup()
	{
		goBuyPowerupPanel.SetActive(false);
		if (bInsufficientGold) {
			StoreKitListener.sCurrentTrackingScreen = "LvlPower";
			scBuyConnect.ShowBuyGoldPopup();
			bPopupIsActive = true;
		} else {
			// Adds the pack and takes the price in premium, then plays the matching powerup's
			// effect before closing the hint.
			InventoryConnect.AddItem(iPowerupToPurchase, iPowerupQuantity);
			InventoryConnect.ConsumeItem(TileId.Premium, iPowerupPrice);
			Controller.GetInstance().ResumeTime();
			SoundManager.PlaySfx("UI/SFX/BDAud_PUFanfare");

			if (iPowerupToPurchase == TileId.Dynamite) {
				rtDynamite.gameObject.SetActive(true);
				rtDynamite.PlayTweens();
			} else if (iPowerupToPurchase == TileId.StopTime) {
				rtFreeze.gameObject.SetActive(true);
				rtFreeze.PlayTweens();
			} else if (iPowerupToPurchase == TileId.FreeFloat) {
				rtSpyglass.gameObject.SetActive(true);
				rtSpyglass.PlayTweens();
			} else if (iPowerupToPurchase == TileId.Score2x) {
				rtScore.gameObject.SetActive(true);
				rtScore.PlayTweens();
			}
			ActionBack();
		}
	}

	public void ActionNoPowerup()
	{
		goBuyPowerupPanel.SetActive(false);
		ActionBack();
		Controller.GetInstance().ResumeTime();
	}

	/// <summary>
	/// Reopens the panel so the premium check sees any gold just bought. GoldStore.PurchaseComplete
	/// sends Closed before Cancelled, so from that sender a cancel rebuilds the panel and then
	/// closes it through ActionBack.
	/// </summary>
	private void OnBuyGoldPopupClosed()
	{
		NoPowerUpInInventory();
		bPopupIsActive = false;
	}

	private void OnBuyGoldPopupCancelled()
	{
		ActionBack();
	}

	private void OnBuyGoldPopupFailed()
	{
		Controller.GetInstance().ResumeTime();
		bPopupIsActive = false;
		ActionBack();
	}

	void OnDestroy ()
	{
		InputCtrl.backPressedEvent -= ActionBack;
	}
}
