/// <summary>
/// The game's bridge to PlayHaven for virtual goods promotions: a purchase that a PlayHaven content
/// unit offered waits here until the store reports how it ended.
/// </summary>
[System.Serializable]
public class PlayHavenIAP
{
	private static PlayHavenIAP self;

	// The offered purchase still open, if any.
	[System.NonSerialized]
	public PlayHaven.Purchase purchase;

	public static PlayHavenIAP instance() {
		if (self == null)
			self = new PlayHavenIAP();
		return self;
	}

	// Reports the outcome of the open purchase to PlayHaven and closes it.
	public virtual void CompleteVGP(PlayHaven.PurchaseResolution resolution) {
		if (purchase == null)
			return;
		PlayHavenManager.instance.ProductPurchaseTrackingRequest(purchase, resolution);
		purchase = null;
	}
}
