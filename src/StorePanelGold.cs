using UnityEngine;

/// <summary>
/// A gold offer card: bought with the player's gold (Premium) for the item its id names.
/// </summary>
public class StorePanelGold : MonoBehaviour
{
	public UILabel Name;
	public UISprite Icon;
	public UILabel Price;
	public UILabel Quantity;
	public GameObject Banner;
	public UILabel BannerText;
	public UISprite BuyButton;

	private string _mtxId;
	private int _price;
	private int _quantity;

	public void SetItem(string mtxId, string name, string desc, string file, string price, string quantity, string optional, string value, bool isCave, bool useQuantity)
	{
		_mtxId = mtxId;
		gameObject.name = mtxId;
		int.TryParse(price, out _price);
		int.TryParse(quantity, out _quantity);
		Name.text = Localization.Get(name);
		Icon.spriteName = file;
		Price.text = price;
		Quantity.text = useQuantity ? "x" + quantity : string.Empty;
		Banner.SetActive(!string.IsNullOrEmpty(optional));
		BannerText.text = string.Format(Localization.Get(optional), value);
		RefreshPrice(GameObject.Find("/Inventory").GetComponent<Inventory>().GetItemCount(TileId.Premium));
	}

	/// <summary>
	/// The buy button is dimmed while the player's gold is short of the price.
	/// </summary>
	public void RefreshPrice(int premium)
	{
		BuyButton.alpha = premium < _price ? 0.5f : 1f;
	}

	void ActionBuy()
	{
		Inventory inventory = GameObject.Find("/Inventory").GetComponent<Inventory>();
		if (inventory.GetItemCount(TileId.Premium) < _price) {
			// Short of gold: the store's cash tab, where gold is bought.
			SendMessageUpwards("Gold", SendMessageOptions.DontRequireReceiver);
			return;
		}
		inventory.ConsumeItem(TileId.Premium, _price);
		inventory.AddItem(Item(), _quantity);
		SoundManager.PlaySfx("UI/SFX/BDAud_PUFanfare");
		SendMessageUpwards("RefreshPrices", SendMessageOptions.DontRequireReceiver);
	}

	private TileId Item()
	{
		switch (_mtxId) {
		case "Dynamites": return TileId.Dynamite;
		case "Freezes": return TileId.StopTime;
		case "ScoreX2s": return TileId.Score2x;
		case "FreeFloats": return TileId.FreeFloat;
		}
		return TileId.Token_Purchase;
	}
}
