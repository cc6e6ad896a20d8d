/*
 * Shows a promo through the sibling Advert object and moves on at once if none is shown; otherwise
 * it moves on in OnAdvertDone.
 */
using UnityEngine;

public sealed class ScreenTitle : ScreenBase
{
	void Start()
	{
		scVars.bFadeInOnWorldSelect = true;
		if (!transform.parent.Find("Advert").GetComponent<ZalnotiaAds>().ShowPromo(false))
		{
			MoveForward(string.Empty);
		}
	}

	public override void OnNetworkError(string reason, System.Action callback)
	{
	}

	public void OnAdvertDone()
	{
		MoveForward(string.Empty);
	}
}
