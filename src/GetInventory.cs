/*
 * Writes an inventory count into the label on the same object, on Start and whenever ForceUpdate
 * is called. The Inventory component is looked up on the root object "/Inventory" each time. For
 * several item kinds the count is also saved to a PlayerPrefs key.
 */
using UnityEngine;

public sealed class GetInventory : MonoBehaviour
{
	public TileId Item;

	void Start ()
	{
		OnUpdateInventory();
	}

	public void ForceUpdate()
	{
		OnUpdateInventory();
	}

	private void OnUpdateInventory()
	{
		UILabel label = GetComponent<UILabel>();
		// Without a label nothing is read or saved.
		if (label == null) return;

		Inventory inventory = GameObject.Find("/Inventory").GetComponent<Inventory>();
		int count = inventory.GetItemCount(Item);

		// all token kinds are shown as one total
		if (Item == TileId.Token || Item == TileId.Token_Reward || Item == TileId.Token_Purchase || Item == TileId.Token_Event) {
			// With 3 Token, 2 Token_Reward and none of the rest, the label shows 5. When Item is
			// Token, that total is also what gets saved as "_Chests".
			count = inventory.GetItemCount(TileId.Token);
			count += inventory.GetItemCount(TileId.Token_Reward);
			count += inventory.GetItemCount(TileId.Token_Purchase);
			count += inventory.GetItemCount(TileId.Token_Event);
			label.text = count.ToString();
		}

		if (Item == TileId.Stamina) {
			// Stamina is read from PlayerPrefs, not from the inventory. The shown maximum is 90
			// when "StaminaMax" holds 123 and 60 otherwise, for example "45/60".
			if (PlayerPrefs.GetInt("StaminaMax") == 123) {
				label.text = PlayerPrefs.GetInt("_Stamina") + "/90";
			} else {
				label.text = PlayerPrefs.GetInt("_Stamina") + "/60";
			}
		}
		if (Item == TileId.Token) {
			PlayerPrefs.SetInt("_Chests", count);
			label.text = count.ToString();
		}
		if (Item == TileId.FreeFloat) {
			PlayerPrefs.SetInt("_spyglass", count);
			label.text = count.ToString();
		}
		if (Item == TileId.Dynamite) {
			PlayerPrefs.SetInt("_dynamite", count);
			label.text = count.ToString();
		}
		if (Item == TileId.Score2x) {
			PlayerPrefs.SetInt("_score", count);
			label.text = count.ToString();
		}
		if (Item == TileId.StopTime) {
			PlayerPrefs.SetInt("_freeze", count);
			label.text = count.ToString();
		}
		// Premium is matched by its enum name rather than by value.
		if (Item.ToString().Equals("Premium")) {
			PlayerPrefs.SetInt("_Premium", count);
			label.text = count.ToString();
		}
	}
}
