/*
 * Lays out a shop of eight slots and a bag of sixteen slots as fixed screen positions, and moves
 * item objects between them when items are bought or sold. Start fills the position tables, then
 * spawns one item per EquipFactory entry into the shop slots in order. Each slot index is kept in
 * the position table while the slot is free and in the object table while it is occupied. BuyItem
 * and SellItem move an index between these tables, then call AddToBag or RemoveFromeBag to claim
 * the lowest free slot on the other side. All tables are static and are created in Start, so Start
 * must run before any of the static calls.
 */
using UnityEngine;
using System.Collections;

public class Merchant : MonoBehaviour {
	
	[System.NonSerialized]
	public static Hashtable merchantGroup;	//商店承载位置
	[System.NonSerialized]
	public static Hashtable bagGroup;		//背包承载位置
	[System.NonSerialized]
	public static Hashtable merchantObj; //行囊ID，行囊物体
	[System.NonSerialized]
	public static Hashtable bagObj;		//背包ID，背包物体
	
	/// <summary>
	/// Prefab cloned for each shop item; it must carry an EquipItem component, which is looked up
	/// by name.
	/// </summary>
	public GameObject itemObj;

	public virtual void Start () {
		
		merchantGroup = new Hashtable();
		// Two rows of four: keys 0–3 share y 38.66909, keys 4–7 share y -40.82312, and all sit at
		// z -100.
		merchantGroup.Add(0,new Vector3(-344.8946f,38.66909f,-100));
		merchantGroup.Add(1,new Vector3(-260.5173f,38.66909f,-100));
		merchantGroup.Add(2,new Vector3(-178.7914f,38.66909f,-100));
		merchantGroup.Add(3,new Vector3(-93.22771f,38.66909f,-100));
		merchantGroup.Add(4,new Vector3(-344.8946f,-40.82312f,-100));
		merchantGroup.Add(5,new Vector3(-260.5173f,-40.82312f,-100));
		merchantGroup.Add(6,new Vector3(-178.7914f,-40.82312f,-100));
		merchantGroup.Add(7,new Vector3(-93.22771f,-40.82312f,-100));
		
		bagGroup = new Hashtable();
		// Four rows of four, with key = row*4 + column; for example, key 9 is row 2, column 1, at
		// (177.4144, -37.22281).
		bagGroup.Add(0,new Vector3(93.19071f,121.2293f,-100));
		bagGroup.Add(1,new Vector3(177.4144f,121.2293f,-100));
		bagGroup.Add(2,new Vector3(260.2087f,121.2293f,-100));
		bagGroup.Add(3,new Vector3(346.5718f,121.2293f,-100));
		bagGroup.Add(4,new Vector3(93.19071f,41.28992f,-100));
		bagGroup.Add(5,new Vector3(177.4144f,41.28992f,-100));
		bagGroup.Add(6,new Vector3(260.2087f,41.28992f,-100));
		bagGroup.Add(7,new Vector3(346.5718f,41.28992f,-100));
		bagGroup.Add(8,new Vector3(93.19071f,-37.22281f,-100));
		bagGroup.Add(9,new Vector3(177.4144f,-37.22281f,-100));
		bagGroup.Add(10,new Vector3(260.2087f,-37.22281f,-100));
		bagGroup.Add(11,new Vector3(346.5718f,-37.22281f,-100));
		bagGroup.Add(12,new Vector3(93.19071f,-118.0472f,-100));
		bagGroup.Add(13,new Vector3(177.4144f,-118.0472f,-100));
		bagGroup.Add(14,new Vector3(260.2087f,-118.0472f,-100));
		bagGroup.Add(15,new Vector3(346.5718f,-118.0472f,-100));
		
		merchantObj = new Hashtable();
		bagObj = new Hashtable();
		
		ArrangeMerchantItem();
		ArrangeBagItem();
	}
	
	public virtual void ArrangeMerchantItem(){
		// Item i goes to shop slot i, so EquipFactory.list must hold no more than the eight
		// positions added in Start; the item's bagid is set to that same index.
		for(int i=0;i<EquipFactory.list.Count;i++){
			GameObject merchantItem = (GameObject)Instantiate(itemObj,(Vector3)merchantGroup[i],Quaternion.identity);	
			EquipData equipData = EquipFactory.list[i] as EquipData;
			EquipItem equipItem = merchantItem.GetComponent("EquipItem") as EquipItem;
			equipItem.equipData = equipData;																							//可以成功赋值了
			equipItem.equipData.bagid = i;
			merchantGroup.Remove(i);
			merchantObj.Add(i,merchantItem);
		}
	}
	
	public virtual void ArrangeBagItem(){
		// Moves bag item k to bag position k and marks that position taken; when called from
		// Start, bagObj has just been created empty, so nothing moves.
		for(int i=0;i<bagObj.Count;i++){
			GameObject bagItem = (GameObject)bagObj[i];
			bagItem.transform.position = (Vector3)bagGroup[i];
			bagGroup.Remove(i);
		}
	}
	
	public static void BuyItem(int merchantItemID){
		if(merchantObj.ContainsKey(merchantItemID)){						//买东西成功了
			if(merchantGroup.ContainsKey(merchantItemID)) return;			//注意这个return，背包已经满了，阻止玩家再买东西了
			// The shop position is read before AddToBag moves the object, so the freed slot keeps
			// its on-screen spot.
			GameObject buyobj = (GameObject)merchantObj[merchantItemID];
			merchantGroup.Add(merchantItemID,buyobj.transform.position);	//商店地址留下空位
			AddToBag((GameObject)merchantObj[merchantItemID]);				
			merchantObj.Remove(merchantItemID);								//删除已经买了的ID
		}
	}
	
	public static void SellItem(int bagItemID){
		if(bagObj.ContainsKey(bagItemID)){
			GameObject sellObj = (GameObject)bagObj[bagItemID];
			// Same ordering as in BuyItem: the bag position is saved before RemoveFromeBag moves
			// the object away.
			bagGroup.Add(bagItemID,sellObj.transform.position);				//背包留下空位
			RemoveFromeBag(sellObj);
			bagObj.Remove(bagItemID);										//删除已经卖了的ID
		}
	}
	
	
	public static void AddToBag(GameObject itemObj){

		// Takes the lowest free bag index: with slots 0 and 1 taken, the item lands in slot 2 and
		// its bagid becomes 2. If all 16 are taken, the item stays where it is and is not recorded
		// in bagObj.
		for(int i=0;i<16;i++){
			if(bagGroup.ContainsKey(i)){
				itemObj.transform.position = (Vector3)bagGroup[i];
				EquipItem eq = itemObj.GetComponent("EquipItem") as EquipItem;
				eq.equipData.bagid = i;
				bagGroup.Remove(i);
				bagObj.Add(i,itemObj);
				break;
			}
		}
	}
	
	public static void RemoveFromeBag(GameObject itemObj){
		// Mirror of AddToBag for the eight shop slots: the lowest free index wins, and the item is
		// recorded in merchantObj under that index.
		for(int i=0;i<8;i++){
			print(merchantGroup[0]);
				if(merchantGroup.ContainsKey(i)){
					itemObj.transform.position = (Vector3)merchantGroup[i];
					EquipItem eq = itemObj.GetComponent("EquipItem") as EquipItem;
					eq.equipData.bagid = i;
					merchantGroup.Remove(i);
					merchantObj.Add(i,itemObj);
					break;
				}
		}
		
	}
	
	public virtual void Update () {
	}
}
