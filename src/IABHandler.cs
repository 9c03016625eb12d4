/*
 * Connects Android in-app billing events to the game. initIAB assigns three static methods to the
 * IABAndroidEventListener delegates, so it must run before any events are expected. The support
 * flag is stored on MerchantsManager. Purchase results are passed with their product id to the
 * purchaseCredit component on the object named "buttonScript". If that object is not found, the
 * result is dropped.
 */
using UnityEngine;

[System.Serializable]
public class IABHandler : MonoBehaviour {
    public static void changeIABState(bool isSupported){
		MerchantsManager.iabIsSupported = isSupported;
		Debug.Log("cacaca  hangeIABState");
    }
	
	/// <summary>
	/// Looks up the object by name on every call, so the callback reaches whatever "buttonScript"
	/// object exists at the time.
	/// </summary>
	public  static void purchaseSucceeded (string productId){
		GameObject gameObject = GameObject.Find("buttonScript");
		purchaseCredit pcRealGold = null;
		
		if(null != gameObject){
		  pcRealGold = 	gameObject.GetComponent("purchaseCredit") as purchaseCredit;
		  pcRealGold.BuyComplate_CallBack(productId);
		  Debug.Log("cacaca  purchaseSucceeded");
		}
	}
	
	public static void purchaseCancelled(string productId){
		GameObject gameObject = GameObject.Find("buttonScript");
		purchaseCredit pcRealGold = null;
		
		if(null != gameObject){
			  pcRealGold = gameObject.GetComponent("purchaseCredit") as purchaseCredit;
			  Debug.Log("cacaca  purchaseCancelled");
			  pcRealGold.BuyCancel_CallBack(productId);
		}
	}
	
    /// <summary>
    /// Replaces any handlers already assigned to these three delegates.
    /// </summary>
    public static void initIAB(){
		 IABAndroidEventListener.changeIABState = changeIABState;
		 IABAndroidEventListener.purchaseSucceeded = purchaseSucceeded;
		 IABAndroidEventListener.purchaseCancelled = purchaseCancelled;
		 Debug.Log("+++++++++\n+++++++\n++++\n++\n+");
	}
}
