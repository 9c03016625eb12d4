/*
 * Each time the object is enabled, it fills in a reward caption and shows either the coin or the
 * credit icon, using the amount and type stored in GData.
 */
using UnityEngine;

[System.Serializable]
public class IncentiveFB : MonoBehaviour
{
	public SpriteText rewardAmount;

	public GameObject creditIcon;
	public GameObject coinIcon;
	
	public virtual void OnEnable() {
		// Example: a rewardNum of 50 gives "And get 50".
		rewardAmount.Text = "And get " + GData.rewardNum;
		
		// Any value other than "coins" shows the credit icon.
		if(object.Equals(GData.rewardType, "coins")){
			coinIcon.SetActiveRecursively(true);
			creditIcon.SetActiveRecursively(false);
		}else{
			coinIcon.SetActiveRecursively(false);
			creditIcon.SetActiveRecursively(true);
		}
	}
	
    public virtual void Start () {}
    public virtual void Update () {}
}
