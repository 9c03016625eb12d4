// Stand-in for the Android in-app billing plugin: billing is reported available; purchases go through StoreKit's stand-in.
using System;
using UnityEngine;

public static class IABAndroid
{
	public static void init(string publicKey)
	{
		Debug.Log("IABAndroid: init");
	}

	public static void startCheckBillingAvailableRequest()
	{
		if (IABAndroidEventListener.changeIABState != null)
			IABAndroidEventListener.changeIABState(true);
	}

	public static void stopBillingService()
	{
		Debug.Log("IABAndroid: billing service stopped");
	}
}

// The billing events; the game assigns its handlers (IABHandler.initIAB).
public static class IABAndroidEventListener
{
	public static Action<bool> changeIABState;
	public static Action<string> purchaseCancelled, purchaseSucceeded;
}
