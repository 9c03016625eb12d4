/*
 * Holds one item's data and manages a mismatch overlay. In the COMBINED_ARMORY level, each frame
 * compares Armory_ButtonEven.slHero with the one or two entries of specialType. It creates clone
 * from the back prefab when no entry matches and destroys it when one does. The clone follows the
 * item and is shown or hidden together with it.
 */
using UnityEngine;

[System.Serializable]
public class Item_Properties : MonoBehaviour {
	public EquipData equipDs;
	public string weaponID;
	public int equipID;
	public bool isWeapon;
	public int price;
	public int credits;
	public string type;
	public string explain;
	public string QName;
	public UnityScript.Lang.Array specialType = new UnityScript.Lang.Array();
	public bool isArmory;
	public string iconID;
	public GameObject back;
	public GameObject clone;
	public int haveBack=0;
	public int equipDiD;
	public bool isweapon;
	public GameObject isar;
	[System.NonSerialized]
	static public int haveHero;
	
	public virtual void Awake (){
		specialType = new UnityScript.Lang.Array(2);	
	}
	
	public virtual void Start (){
		renderer.material.mainTexture = (Texture)Resources.Load("itemIcons/" +iconID);
	}
	
	
	public virtual void Update (){
		// Keeps the overlay on top of the item as it is dragged.
		if(clone !=null)
		clone.transform.position = transform.position;
		if(Application.loadedLevelName == GotoProxy.COMBINED_ARMORY)
		if(specialType.length == 1){
			if(!object.Equals(Armory_ButtonEven.slHero, specialType[0])&& clone == null){
				clone = (GameObject) Instantiate(back,transform.position,Quaternion.identity);
			}
			if(object.Equals(Armory_ButtonEven.slHero, specialType[0]) &&clone !=null){
				Destroy(clone);	
			}
		}
		else if(specialType.length == 2){
				if(!object.Equals(Armory_ButtonEven.slHero, specialType[0]) && !object.Equals(Armory_ButtonEven.slHero, specialType[1]) && clone == null){
				  	clone = (GameObject) Instantiate(back,transform.position,Quaternion.identity);
				}		
				else if((object.Equals(Armory_ButtonEven.slHero, specialType[0]) || object.Equals(Armory_ButtonEven.slHero, specialType[1]))){
					if(clone !=null){
					Destroy(clone);	
					}
				}
		}
	}
	
	public virtual void OnDisable (){
		// Checks gameObject.active so the clone is hidden only when the whole object is
		// deactivated, not when just this component is disabled.
		if(!gameObject.active)
		if(clone !=null)
		clone.gameObject.active = false;
	}
	
	public virtual void OnEnable (){
		if(gameObject.active ==true)
		if(clone !=null)
		clone.gameObject.active =true;	
	}
}
