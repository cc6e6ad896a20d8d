// Stand-in for the offer wall panel: no offers, so none is ever completed.
using UnityEngine;

public class PanelOffer : MonoBehaviour
{
	public bool CompleteOffers() { return false; }
}
