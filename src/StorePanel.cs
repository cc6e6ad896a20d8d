using UnityEngine;

/// <summary>
/// A cash offer card: the table's price until a store price list names its product; buying
/// goes through scVars.UIChoose with the offer's row in store_data as the pay item.
/// </summary>
public class StorePanel : MonoBehaviour
{
	public static bool getVip;

	public UILabel Name;
	public UISprite Icon;
	public UILabel Price;
	public GameObject Banner;
	public UILabel BannerText;
	public GameObject BuyButton;

	private string _mtxId;

	public void SetItem(string mtxId, string name, string desc, string file, string optional, float price, float quantity, bool singlePurchase, bool isCave)
	{
		_mtxId = mtxId;
		gameObject.name = mtxId;
		Name.text = Localization.Get(name);
		Icon.spriteName = file;
		Price.text = "¥" + price;
		Banner.SetActive(!string.IsNullOrEmpty(optional));
		BannerText.text = string.Format(Localization.Get(optional), quantity);
	}

	public void SetPrice(string productId, string price)
	{
		if (productId == _mtxId) {
			Price.text = price;
		}
	}

	void ActionBuy()
	{
		// A disabled collider (the VIP card once bought) takes no touch.
		if (!BuyButton.GetComponent<BoxCollider>().enabled) return;

		scCSV storeData = new scCSV();
		storeData.LoadCSVFromResource("store_data", true);
		scVars.UIChoose(storeData.Find(_mtxId));
	}
}
