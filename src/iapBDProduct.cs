using UnityEngine;


/// <summary>
/// Value-type record of one product's ids, shop and purchase flags, numeric and text price, and
/// quantity.
/// </summary>
internal struct iapBDProduct {
	public string sID;
	public string sIAPID;
	public bool bInShop;
	public bool bIsCave;
	public bool bIsRMT;
	public bool bBuyOnce;
	public bool bAlreadyPurchased;
	public float fPrice;
	public string sActualPrice;
	public int iQuantity;
	public bool bAvailableInPremium;
}
