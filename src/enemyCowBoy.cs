/*
 * Reuses enemyWizard's Awake setup, then sets its own attack animation key frame.
 */
using UnityEngine;

[System.Serializable]
public class enemyCowBoy : enemyWizard {

	public override void Awake(){
		base.Awake();		
		
		atkAnimKeyFrame = 12;		
	}	
}
