/*
 * Wizard-based enemy that assigns its original model before base setup and hides the bear model.
 */
using UnityEngine;

[System.Serializable]
public class enemyDruid : enemyWizard {
		
	public GameObject bearModel;
	public GameObject originalModel;
	
	public override void	Awake (){			
		model=originalModel;		
		base.Awake();
		atkAnimKeyFrame = 14;				
		bearModel.SetActiveRecursively(false);				
	}

	
}
