// Stand-in for the offer wall panel: no offers, so none is ever completed.
using UnityEngine;

public class PanelOffer : MonoBehaviour
{
	// How many times the screen asked.
	public static int Asked;

	public bool CompleteOffers() { Asked++; return false; }
}
