/*
 * Opens one chest when the player has a key: it uses up one key and one chest and rolls a random
 * item to show. It depends on DragObj having stored the tapped chest in chestBoxObj, and on the
 * shared ItemList for its counters and labels. Chest and key entries whose count has reached zero
 * are then pruned from EquipFactory.list, the package is saved, the item grid is rebuilt and the
 * result panel is shown. Without a key, only the no-key panel is shown.
 */
using UnityEngine;

[System.Serializable]
public class ChestBox_ButtonEven : MonoBehaviour {
	public GameObject chestBoxObj;
	public Weapon_Item chestBoxW;
	public int id;
	public GameObject bagObj;
	private int keyNum;
	
	public GameObject chestBoxFistPlanel;
	public GameObject openPlanel;
	public GameObject noKeyPlanel;
	
	public EquipData equipD;
	public SpriteText nameObj;
	public GameObject icoObj;
	public ItemList itemL;
	
	public SpriteText priceTex; 
	
	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}
	
	public virtual void OpenChestBox() {
		if(UserInfo.instance.getBoxKeyCount()>0) {
			UserInfo.instance.consumeBoxKey(1);
			AchievementManager.incrAchievement("OPEN_20_BOXES");

			equipD = EquipFactory.getRandomItem(100, 2000);
			nameObj.Text = equipD.getQName();
			
			chestBoxW=(Weapon_Item)chestBoxObj.GetComponent("Weapon_Item");
			itemL.chestBoxNum--;
			itemL.keyChestBoxNum--;
			
			UserInfo.instance.consumeBoxCount(1);
			
			itemL.chestBoxST.Text=UserInfo.instance.getBoxCount()+"";
			itemL.keyChestBoxST.Text=UserInfo.instance.getBoxKeyCount()+"";					
		
			EquipData eD = null;
			// Removes a ChestBox or ChestBoxKey entry once its count reaches zero; the j-- makes
			// the loop re-examine the entry that shifted into the freed index.
			for(var j=0;j<EquipFactory.list.Count;j++){
				eD=(EquipData)EquipFactory.list[j];
				
				if(eD.type=="ChestBox") {
					if(UserInfo.instance.getBoxCount()==0) {
						EquipFactory.list.RemoveAt(j);
						j--;
					}
				} else if(eD.type=="ChestBoxKey") {
					if(UserInfo.instance.getBoxKeyCount()==0) {
						EquipFactory.list.RemoveAt(j);
						j--;
					}
				}
			}
			
			UserInfo.instance.savePackage();
			
			// Passes chestBoxEquipNum rounded down to a multiple of 6; for example, 14 becomes 12.
			itemL.creteEquipObj(itemL.chestBoxEquipNum-itemL.chestBoxEquipNum%6);
			icoObj.renderer.material.mainTexture = (Texture)Resources.Load("itemIcons/"+equipD.iconID);
			if(equipD.credits>0)
				priceTex.Text ="Regular Price: "+ equipD.credits+" Credits";
			else
				priceTex.Text ="Regular Price: "+equipD.price+" Coins";
				
				
			// Panels are hidden by moving them to (1000,1000,1000) and shown by placing them at
			// (0,0,-300).
			chestBoxFistPlanel.transform.localPosition=new Vector3(1000,1000,1000);
			openPlanel.transform.localPosition=new Vector3(0,0,-300);
			noKeyPlanel.transform.localPosition=new Vector3(1000,1000,1000);
		}else{
			Debug.Log("box key not----->");
			chestBoxFistPlanel.transform.localPosition=new Vector3(1000,1000,1000);
			openPlanel.transform.localPosition=new Vector3(1000,1000,1000);
			noKeyPlanel.transform.localPosition=new Vector3(0,0,-300);
		}
	}
	
	public virtual void Main () {}
}
