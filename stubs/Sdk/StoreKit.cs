// Stand-in for the StoreKit in-app purchase plugin: every purchase ends unpaid (cancelled) on the next frame.
using UnityEngine;

public class StoreKit : MonoBehaviour
{
	string productId;
	bool answered;

	public static void Buy(string productId)
	{
		Debug.Log("StoreKit: buy " + productId);
		GameObject go = new GameObject("StoreKit");
		((StoreKit)go.AddComponent(typeof(StoreKit))).productId = productId;
	}

	// The outcome comes back as the billing listener's cancel (IABHandler), or else as the plugin's
	// message to "buttonScript".
	public void Update()
	{
		if (answered)
			return;
		answered = true;
		Destroy(gameObject);
		if (IABAndroidEventListener.purchaseCancelled != null)
			IABAndroidEventListener.purchaseCancelled(productId);
		else
		{
			GameObject receiver = GameObject.Find("buttonScript");
			if (receiver != null)
				receiver.SendMessage("BuyCancel_CallBack", "{\"productID\":\"" + productId + "\"}");
		}
	}
}
