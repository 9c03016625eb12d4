/*
 * Shows a hire panel for one hero and charges coins to hire it. init fills the stats label from
 * the matching UserInfo hero entry and moves the panel on screen. The OK and Cancel buttons, wired
 * by name in Awake, both move it back off screen; OK first tries to spend the hire coins and marks
 * the hero hired.
 */
using UnityEngine;
using System;
[Serializable]
public class Armory_Hired : MonoBehaviour {
 public GameObject heroDescriptionLable;
 public GameObject okBtn;
 public GameObject cancelBtn;
 public GameObject heroListPanel;
 public PackedSprite heroIcon;
 [HideInInspector]
 public HeroData currentHeroData;
 /// <summary>
 /// Shown and hidden positions for the panel; z stays -600 in both.
 /// </summary>
 Vector3 BG_HIRED_ENABLE_POSITION = new Vector3(0,0,-600);
 Vector3 BG_HIRED_DISENABLE_POSITION = new Vector3(-1050,2,-600);
 
 public void Awake() {
  // Dims the panel's own material. The buttons are bound by method name, so the strings here must
  // match okBtnDown and cancelBtnDown below.
  this.renderer.material.SetColor("_Color", new Color(0.2f,0.2f,0.2f,1));
  var okBtn_UiButton = (UIButton )okBtn.GetComponent("UIButton");
                okBtn_UiButton.scriptWithMethodToInvoke = this;
                okBtn_UiButton.methodToInvoke = "okBtnDown";
  var cancelBtn_UiButton =(UIButton )cancelBtn.GetComponent("UIButton");
                cancelBtn_UiButton.scriptWithMethodToInvoke = this;
                cancelBtn_UiButton.methodToInvoke = "cancelBtnDown";
 }
 
 /// <summary>
 /// Takes the first hero in UserInfo.heroDataList whose type equals the message data. If the types
 /// still differ after the search, only an error is printed and the panel is not moved.
 /// </summary>
 public void init(Message msg){
  foreach(HeroData item in UserInfo.heroDataList){
   if(msg.data.Equals(item.type)){
    currentHeroData = item;
    break;
   }
  }
  print(msg.data);
  if( !msg.data.Equals(currentHeroData.type)){print("error   ==============");}else{
  print(UserInfo.heroDataList.length
  +"   == "
  +UserInfo.heroDataList);

  var heroDescriptionLable_SpriteText =(SpriteText )heroDescriptionLable.GetComponent("SpriteText");
  string heroDescriptionStr =(
   "HP:"+currentHeroData.maxHp+"\n"
   +"MOVESPEED:"+currentHeroData.moveSpeed+"\n"
   +"ATTACK:"+currentHeroData.attack+"\n"
   +"ATTACKSPEED:"+currentHeroData.attackSpeed+"\n"
   +"DEFENSE:"+currentHeroData.defense+"\n"
   +"HIRECOINS:"+currentHeroData.hireCoins
  );
  heroDescriptionLable_SpriteText.Text = heroDescriptionStr;
 
  this.transform.position=BG_HIRED_ENABLE_POSITION;
  print("sssss"+this.transform.position);

  this.heroIcon.DoAnim(msg.data+"");
  }
 }
 public void OnDestroy() { 
  MsgCenter.instance.removeListener(HeroIconArmy.EVENT_HIREDHERD, init);
  this.transform.position=BG_HIRED_DISENABLE_POSITION;
 }
 
 public void okBtnDown(){
  // The hero is marked hired, saved and reported to the list only when consumeCoins returns true;
  // the panel is hidden either way.
  if(UserInfo.instance.consumeCoins(currentHeroData.hireCoins)){
   currentHeroData.isHired=true;
   UserInfo.instance.saveHeroData(currentHeroData);
                var heroListPanel_HeroListPanel = (HeroListPanel)heroListPanel.GetComponent("HeroListPanel");
                heroListPanel_HeroListPanel.changeHiredState(currentHeroData.type);
   print("okBtnDown:   "+currentHeroData.type);
  }
  this.transform.position=BG_HIRED_DISENABLE_POSITION;
 }

 public void cancelBtnDown(){
  this.transform.position=BG_HIRED_DISENABLE_POSITION;
 }
 
    public void Update() {
 }
}
