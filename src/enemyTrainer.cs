/*
 * Reuses enemyWizard's Awake setup, then sets its own attack animation key frame.
 */
using UnityEngine;

[System.Serializable]
public class enemyTrainer : enemyWizard {
	
	public GameObject petPrb;	
	private Pet	pet;
	
	
	
	public override void Awake (){			
		base.Awake();		
		atkAnimKeyFrame = 14;				
		
	}

	
}
