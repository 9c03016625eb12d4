/*
 * Raid reward panel. initWithDifficulty sets the pill count, the item value range and the hour
 * count shown in the prompt. It picks a random item valued between weaponValue and twice that,
 * shows its name and icon, and grants the pills at once.
 */
using UnityEngine;

[System.Serializable]
public class RewardPanel : MonoBehaviour
{
	
	public SpriteText promptText ;
	public SpriteText potionText ;
	public SpriteText weaponText ;
	public GameObject weaponIcon ;
	
	private int potionCount ;
	private int weaponValue ;
	private int raidHrs ;
	
	/// <summary>
	/// For example, difficulty 2 gives 3 pills, an item in the 500 to 1000 range and "12 hours".
	/// Any value other than 1, 2 or 3 keeps the previous field values, which start at 0.
	/// </summary>
	public virtual void  initWithDifficulty ( int difficulty  ){
		if(difficulty == 3){
			potionCount = 1 ;
			weaponValue = 200 ; 
			raidHrs = 24 ;
		}
		else if(difficulty == 2){
			potionCount = 3 ;
			weaponValue = 500 ;
			raidHrs = 12 ;
		}
		else if(difficulty == 1){
			potionCount = 5 ;
			weaponValue = 1000 ;
			raidHrs = 3 ;
		}
		
		potionText.Text = ""+potionCount+" Resurrection Pills!" ;
		
		EquipData eq = null ;
		eq = EquipFactory.getRandomItem(weaponValue,2*weaponValue) ;
		
		weaponText.Text = eq.QName ;
		
		weaponIcon.gameObject.renderer.material.mainTexture = Resources.Load("itemIcons/"+eq.iconID) as Texture ;
		promptText.Text = "You and your friends successfully raided the horgoth supply station in less than "+raidHrs+" hours!" ;
		
		
		// Pills are added on every call, so calling this twice grants them twice.
		UserInfo.instance.addReliveCount(potionCount) ;
		
	}
	
	
	public virtual void getReward (){
		
	}
	
	
	// Use this for initialization
	public virtual void  Start (){
		
		
		
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		
	}
	
	
}
