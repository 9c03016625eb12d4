// Stand-in for the PlayHaven SDK's manager and purchase types: they log what is asked, no network.
using UnityEngine;

namespace PlayHaven
{
	public class Purchase
	{
		public string productIdentifier;
	}

	public enum PurchaseResolution
	{
		Buy,
		Cancel
	}
}

public class PlayHavenManager
{
	public static readonly PlayHavenManager instance = new PlayHavenManager();

	public void ProductPurchaseTrackingRequest(PlayHaven.Purchase purchase, PlayHaven.PurchaseResolution resolution)
	{
		Debug.Log("PlayHaven: purchase " + purchase.productIdentifier + " " + resolution);
	}

	public void ShowCrossPromotionWidget()
	{
		Debug.Log("PlayHaven: cross-promotion widget");
	}
}
