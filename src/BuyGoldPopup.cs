using UnityEngine;

public class BuyGoldPopup : MonoBehaviour
{
	public void ShowBuyGoldPopup() { throw new System.NotImplementedException(); }
}
