using UnityEngine;

public class StorePanel : MonoBehaviour
{
	public static bool getVip;

	public void SetItem(string mtxId, string name, string desc, string file, string optional, float price, float quantity, bool singlePurchase, bool isCave) { throw new System.NotImplementedException(); }
	public void SetPrice(string productId, string price) { throw new System.NotImplementedException(); }
}
