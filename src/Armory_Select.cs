/*
 * Drags items between slots tagged "Bag" and "Armory" by touch. When a touch begins on a filled
 * slot, the item is taken out of that slot, its original position is saved in lastTouchPos, and
 * its name and explanation are shown. While the finger moves, the item follows it and slObj
 * highlights the slot under the finger, updating bag or armory. When no finger is left, the drop
 * is settled by slot kind, item type and clone, and items that are not accepted go back to
 * lastTouchPos. istouch marks a drag as active across frames.
 */
using UnityEngine;

[System.Serializable]
public class Armory_Select : MonoBehaviour {
	public GameObject bagtouchObj;
	public GameObject armorytouchObj;
	public Item_Properties itemProperties;
	public GameObject slObj;
	public Bag bag;
	public Armory_PlayerArmory armory;
	[System.NonSerialized]
	static public Vector3 lastTouchPos;
	public bool istouch;
	public SpriteText nameText;
	public SpriteText explainText;
	public GameObject explainFrame;
	public GameObject slHero;
	[HideInInspector]
	public RaycastHit outhit;
	[HideInInspector]
	public Ray ray;
	[HideInInspector]
	public iPhoneTouch touch ;
	
	public virtual void Start (){
		nameText.Text = string.Empty;
		explainText.Text = string.Empty;
	}
	
	public virtual void Update (){
		// Each touch casts its own ray and is read in its own phase.
		foreach (var finger  in Input.touches) {
			ray = Camera.main.ScreenPointToRay (finger.position);
			if(Input.touchCount>0){
				if(Physics.Raycast (ray,out outhit))
				if(finger.phase ==TouchPhase.Began){
					// The !istouch check stops a second item from being picked up while one is
					// already being dragged.
					if(outhit.transform.tag =="Bag" && !istouch ){
						slObj.transform.position =outhit.transform.position;
						bag =(Bag)outhit.transform.GetComponent("Bag"); 
						if(bag.equip !=null){
							bagtouchObj = bag.equip;
							armorytouchObj =null;
							itemProperties = (Item_Properties)bagtouchObj.GetComponent("Item_Properties");
							nameText.Text = itemProperties.QName;
							explainText.Text = itemProperties.explain;
							lastTouchPos = bag.equip.transform.position;
							explainFrame.renderer.enabled = true;
							explainFrame.transform.localPosition = Vector3.zero;
							// Empties the source slot for the drag. A drop into an empty bag slot
							// sets equip again.
							bag.equip = null;
							istouch = true;
						}
					}
					if(outhit.transform.tag =="Armory" && !istouch){
						slObj.transform.position = outhit.transform.position;
						armory = (Armory_PlayerArmory)outhit.transform.GetComponent("Armory_PlayerArmory");
						if(armory.armory !=null){
							armorytouchObj = armory.armory ;
							bagtouchObj =null;
							itemProperties = (Item_Properties)armorytouchObj.GetComponent("Item_Properties");
							nameText.Text = itemProperties.QName;
							explainText.Text = itemProperties.explain;
							explainFrame.renderer.enabled = true;
							explainFrame.transform.localPosition = Vector3.zero;
							lastTouchPos = armory.armory.transform.position;
							armory.armory =null;
							istouch = true;	
						}
					}
					
					// A touch that picks up nothing clears itemProperties, which hides the info
					// panel and highlight at the end of Update.
					if((bagtouchObj == null) &&(armorytouchObj ==null))
					itemProperties = null;	
				}
				if(Input.touchCount>0)
				if(finger.phase ==TouchPhase.Moved)
				if((bagtouchObj !=null)|| (armorytouchObj !=null) ){
					if(bagtouchObj !=null)
					bagtouchObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(finger.position.x,finger.position.y,200));
					if(armorytouchObj !=null)
					armorytouchObj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(finger.position.x,finger.position.y,200));
					istouch =true;
					if(Physics.Raycast (ray,out outhit)){	
						// Only the last slot hovered is kept, and bag and armory are never both
						// set this way, so the drop code takes either the bag branch or the armory
						// branch.
						if(outhit.transform.tag =="Bag"){
							slObj.transform.position = outhit.transform.position;
							bag =(Bag)outhit.transform.GetComponent("Bag"); 
							armory =null;
						}
						if(outhit.transform.tag =="Armory"){
							slObj.transform.position = outhit.transform.position;
							armory = (Armory_PlayerArmory)outhit.transform.GetComponent("Armory_PlayerArmory");
							bag=null;
						}
					}
				}
			}
		}
		// The drop runs only once no finger is left and a drag is active.
		if(Input.touchCount == 0 && istouch == true){
			if(bag !=null &&bag.equip !=null){
				bag.equip.transform.position = lastTouchPos;
				bag.equip.collider.enabled = true;
				if(armorytouchObj !=null)
					if(itemProperties.type ==bag.equip.tag && bag.itemProperties.clone ==null){
						armorytouchObj.transform.position = slObj.transform.position;
						armorytouchObj.collider.enabled = true;
					}
					else{
						armorytouchObj.transform.position = lastTouchPos;
						armorytouchObj.collider.enabled = true;
					}
				if(bagtouchObj !=null)
					{
						bagtouchObj.transform.position = slObj.transform.position;
						bagtouchObj.collider.enabled = true;
					}
			}
			else if(bag !=null &&bag.equip ==null){
				if(armorytouchObj !=null)
					{
						armorytouchObj.transform.position = lastTouchPos;
						armorytouchObj.collider.enabled = true;
						bag.equip = armorytouchObj;
					}
				if(bagtouchObj !=null)
					{
						bagtouchObj.transform.position =slObj.transform.position;
						bagtouchObj.collider.enabled = true;
						bag.equip = bagtouchObj;
					}
			}	
			if(armory !=null && armory.armory !=null){
				// The item may go into an armory slot only if its type matches the slot type and
				// it has no mismatch overlay clone; the held item takes the slot and its holder
				// goes back to where the held item came from.
				GameObject held = bagtouchObj !=null ? bagtouchObj : armorytouchObj;
				if(armory.type == itemProperties.type && itemProperties.clone ==null ){
					held.transform.position = slObj.transform.position;
					armory.armory.transform.position = lastTouchPos;
					if(bagtouchObj !=null)
						armory.armory.collider.enabled = true;	
					else
					if(armorytouchObj !=null)
						armorytouchObj.collider.enabled = true;		
				}
				else{
					held.transform.position = lastTouchPos;
					held.collider.enabled = true;
				}
			}	
			else if(armory!=null && armory.armory ==null){
				print( armory.type+ "__" +itemProperties.type);
				// An empty armory slot accepts an item of the matching type with no clone, but
				// only an item that came from an armory is recorded in armory.armory.
				if(armory.type == itemProperties.type && itemProperties.clone ==null){
					if(armorytouchObj !=null){
						armorytouchObj.transform.position = slObj.transform.position;
						armorytouchObj.collider.enabled = true;	
						armory.armory = armorytouchObj;
					}
					if(bagtouchObj !=null)
					{
						bagtouchObj.transform.position = slObj.transform.position;
						bagtouchObj.collider.enabled = true;	
					}	
				}	
				else
				{
					if(armorytouchObj !=null){
						armorytouchObj.transform.position = lastTouchPos;
						armorytouchObj.collider.enabled = true;
					}
					if(bagtouchObj !=null){
						bagtouchObj.transform.position = lastTouchPos;
						bagtouchObj.collider.enabled = true;
					}
				}	
			}	
			// Ends the drag. bag, armory and itemProperties keep their values, so the item's info
			// stays on screen after the drop.
			armorytouchObj =null;
			bagtouchObj =null;
			istouch =false;
		}
		
		
		// Hides the info panel and the highlight by moving them to (1000, 1000, 1000) when nothing
		// is selected.
		if(itemProperties == null){
			nameText.Text = string.Empty;
			explainText.Text = string.Empty;
			explainFrame.renderer.enabled = false;
			explainFrame.transform.localPosition = new Vector3(1000,1000,1000);
			slObj.transform.position = new Vector3(1000,1000,1000);
		}
	}
}
