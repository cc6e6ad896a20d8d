/*
 * Item counts live only in PlayerPrefs, not in fields; every change saves at once and broadcasts
 * OnUpdateInventory, which is how screens such as Continue refresh their gold.
 */
using UnityEngine;

/// <summary>
/// Item counts by TileId, kept in PlayerPrefs under "Inventory.&lt;id&gt;".
/// </summary>
public class Inventory : MonoBehaviour
{
	private static string Key(TileId id)
	{
		// The enum name forms the key, e.g. "Inventory.Premium".
		return "Inventory." + id;
	}

	public int GetItemCount(TileId id)
	{
		return PlayerPrefs.GetInt(Key(id), 0);
	}

	public void AddItem(TileId id, int count)
	{
		SetItemCount(id, GetItemCount(id) + count);
	}

	public void ConsumeItem(TileId id, int count)
	{
		// The count never drops below zero: holding 3 and consuming 5 leaves 0.
		SetItemCount(id, Mathf.Max(0, GetItemCount(id) - count));
	}

	private void SetItemCount(TileId id, int count)
	{
		PlayerPrefs.SetInt(Key(id), count);
		PlayerPrefs.Save();
		UIRoot.Broadcast("OnUpdateInventory");
	}
}
