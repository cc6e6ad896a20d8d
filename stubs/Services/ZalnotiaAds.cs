// Stand-in for the promotion advert component: shows no promotion.
using UnityEngine;

public class ZalnotiaAds : MonoBehaviour
{
	// False: nothing is shown, so no OnAdvertDone follows.
	public bool ShowPromo(bool force) { return false; }
}
