/*
 * Turns a tap on this object into the action chosen by the static type field: FB login through
 * InitHomeScreen, the hire screen for heroType, or the merchant page for merchandiseID. Because
 * these three fields are static, every instance shares them.
 */
using UnityEngine;

[System.Serializable]
public class saleGoToMerchant : MonoBehaviour
{
	public InitHomeScreen ihs;
	private RaycastHit outHit;
	[System.NonSerialized]
	public static int merchandiseID;
	[System.NonSerialized]
	public static string type = string.Empty;
	[System.NonSerialized]
	public static string heroType = string.Empty;
	public virtual void  Start ()
	{
	}
	public virtual void  execRequest ()
	{
		switch (type) {
		case "FB":
			ihs.loginWithFB ();
			break;
		case "HERO":
			CombinedArmoryManager.showHireHero (heroType);
			break;

		case "ITEM":
			// An ID of 0 means none was chosen: the fallback is parsed from
			// GameConfig.saleImage[3] and stored, so later calls reuse it.
			if (merchandiseID == 0)
				merchandiseID = UnityScript.Lang.UnityBuiltins.parseInt (GameConfig.saleImage [3]);
			GData.gotoMerchants (merchandiseID);
			break;
		default:
			if (merchandiseID == 0)
				merchandiseID = UnityScript.Lang.UnityBuiltins.parseInt (GameConfig.saleImage [3]);
			GData.gotoMerchants (merchandiseID);
			break;
		}
	}
	public virtual void  Update ()
	{
		// Fires on the first frame of a touch on this object.
		if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) {
			Vector2 inPts = Input.GetTouch (0).position;
			Vector2 touchPt = (Vector2)(Camera.mainCamera.ScreenToWorldPoint (new Vector3 (inPts.x, inPts.y, 0)));
			Ray ray = Camera.main.ScreenPointToRay (new Vector3 (inPts.x, inPts.y, 0));
			if (Physics.Raycast (ray, out outHit)) {
				if (outHit.transform.gameObject == gameObject) {
					execRequest ();
				}

			}
		}


	}
}
