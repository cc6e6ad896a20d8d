// Stand-in for the store price listener: no store here, so every price request fails.
using System;
using System.Collections.Generic;

public static class StoreKitListener
{
	// The screen the store was opened from.
	public static string sCurrentTrackingScreen;

	public static event Action<Dictionary<string, string>> priceListSucceedsEvent;
	public static event Action priceListFailsEvent;

	public static bool IsImplemented() { return false; }

	// Answers at once with priceListFailsEvent.
	public static void GetPrices()
	{
		Action fail = priceListFailsEvent;
		if (fail != null) fail();
	}
}
