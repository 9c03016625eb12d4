/*
 * Shows one equipment item's icon and its durability or repair state, and passes taps on itself to
 * the ArmoryRepairManager found on the object named "bg". Start sets the icon texture and the
 * first label text, then Update recomputes the label every frame and tests the first touch against
 * the rect taken in Awake. The repair state is held in equipData: a repairStartTime of 0 means no
 * repair is running, and a nonzero time counts as running until repairTotalTime has passed, after
 * which durability is restored to full.
 */
using UnityEngine;

[System.Serializable]
public class ArmoryIconPanel : MonoBehaviour {
  public GameObject armoryIcon;
  public GameObject availability;
  
  [HideInInspector]
  public EquipData equipData ;
  [HideInInspector]
  public GameObject bg;
  [HideInInspector]
  public ArmoryRepairManager armoryRepairMgr;
  [HideInInspector]
  public SpriteText availabilityInfo;
  [HideInInspector]
  public Rect rect;
  
  /// <summary>
  /// Runs before Start, so rect, the manager and the label component are ready when Start and the
  /// tap handlers need them.
  /// </summary>
  public virtual void Awake (){
     rect = GData.get2DRect(gameObject);
     bg = GameObject.Find("bg");
     armoryRepairMgr = (ArmoryRepairManager)bg.GetComponent("ArmoryRepairManager");
     availabilityInfo = (SpriteText)availability.GetComponent("SpriteText");
  }
  
  public virtual void Start (){
     armoryIcon.renderer.material.mainTexture = (Texture)Resources.Load("itemIcons/" +equipData.iconID);
     // Integer division truncates, so current 45 of max 150 gives 30 and shows "30%", while 1 of
     // 150 gives 0 and shows "Need Repair".
     int percent = equipData.currentDurability * 100 / equipData.maxDurability;
     if(equipData.repairStartTime <=0 ){
       availabilityInfo.Text = percent <= 0 ? "Need Repair":percent+"%"; 
     }else if (GData.getSystemCurrentTime() - equipData.repairStartTime < equipData.repairTotalTime){
       availabilityInfo.Text = "In Repair";  
     }else{
       // The repair time has run out, so the repair is finished here: the timer is cleared and
       // durability goes back to its maximum.
       equipData.repairStartTime = 0;
       equipData.currentDurability = equipData.maxDurability;
       availabilityInfo.Text = "100%";
     }
  }
  
  public virtual void fingerDownHandler (){
    armoryRepairMgr.armoryIconDown(this);
  } 
  
  public virtual void OnMouseDown (){
     fingerDownHandler();
  }
  
  public virtual void Update (){
    // An unfinished repair goes to the else branch, so after the first frame the label shows the
    // durability percentage rather than "In Repair".
    if( equipData.repairStartTime!=0 && GData.getSystemCurrentTime() - equipData.repairStartTime >= equipData.repairTotalTime){
       equipData.repairStartTime = 0;
       equipData.currentDurability = equipData.maxDurability;
       availabilityInfo.Text = "100%";
    }else{
      int percent = equipData.currentDurability * 100 / equipData.maxDurability;
      availabilityInfo.Text = percent <= 0 ? "Need Repair":percent+"%"; 
    }
    
    // Only the first touch is read, and only in the frame it begins. Its screen position is
    // converted to world space with z 0 and checked against rect, so a tap works like the mouse
    // path in OnMouseDown.
    if(Input.touchCount>0)
    if(Input.GetTouch(0).phase==TouchPhase.Began){
      Vector2 pos = Input.GetTouch(0).position;
      Vector3 pos3 = new Vector3(pos.x,pos.y,0);
      Vector2 worldPos = Camera.mainCamera.ScreenToWorldPoint(pos3);
      if(rect.Contains(worldPos)){
          fingerDownHandler();
      }
    }
  }
}
