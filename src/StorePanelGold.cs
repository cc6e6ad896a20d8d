using UnityEngine;

public class StorePanelGold : MonoBehaviour
{
	public void SetItem(string mtxId, string name, string desc, string file, string price, string quantity, string optional, string value, bool isCave, bool useQuantity) { throw new System.NotImplementedException(); }
	public void RefreshPrice(int premium) { throw new System.NotImplementedException(); }
}
