/*
 * Holds the player's profile, currencies and consumables, and moves them between memory, two
 * stores and a JSON upload. Identity and tracking values go to PlayerPrefs, while counters, hero
 * records, the map and equipment strings go through SaveGameManager. Each add or consume method
 * updates its field and writes the same key back at once, and coin and credit changes also
 * dispatch a MONEY_CHANGE message. getLocalUserData has to run before the counters mean anything:
 * it either loads the saved values or, on a first run, seeds them and writes the playerID marker.
 * postDataToServer gathers all of this, plus skills from SkillLib and heroes from heroDataList,
 * into one JSON string.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UserInfo {
    private int fuel = 0;//体力
    [System.NonSerializedAttribute]
    public static int fuelTimeStamp = 0;//上次重置的时间
    [System.NonSerializedAttribute]
    public static UserInfo instance = new UserInfo();
    [System.NonSerializedAttribute]
    public static UnityScript.Lang.Array heroDataList = new UnityScript.Lang.Array();
    [System.NonSerializedAttribute]
    private static int reliveCount = 0;//复活道具，初始值为0
    [System.NonSerializedAttribute]
    private static int clearCDCount = 0;//清除CD，初始为0
    private int boxCount = 0;//礼物盒子的数量
    private int boxKey = 0;//礼物盒子打开的钥匙的数量
    [System.NonSerializedAttribute]
    public static string serverDataStr;//从服务器获取到的玩家的json信息
    private int gameID = 0;//游戏 ID
    private string playerID;//根据不同的设备类型 生成一个 string 类型的设备ID

    //money
    private int coins = 0;
    private int credits = 0;
    private Hashtable jsonHash;
    private Hashtable serverHash;
    private string userName;//玩家的姓名
    private Hashtable serverData;//存储的从服务器端返回的玩家数据
    [System.NonSerializedAttribute]
    public static int BackCall = 0;
    /// <summary>
    /// Only the user name is loaded here; the counters stay at zero until getLocalUserData runs.
    /// </summary>
    private UserInfo() {
        userName = PlayerPrefs.GetString("userName");
    }

    /// <summary>
    /// Written to both the field and PlayerPrefs; getID reads PlayerPrefs, so it still returns the
    /// value after a restart, when the field is back at 0.
    /// </summary>
    public virtual void setID(int p_id){
        gameID = p_id;
        PlayerPrefs.SetInt("gameID",gameID);
    }
    
    public virtual bool hasCacheGuestID(){
        return PlayerPrefs.HasKey("guestID");
    }
    
    /// <summary>
    /// Copies the gameID field, which only setID assigns in this class, so without an earlier setID
    /// call the cached value is 0.
    /// </summary>
    public virtual void cacheGuestID(){
        PlayerPrefs.SetInt("guestID",gameID);
    }
    
    public virtual int getCacheGuestID(){
        return PlayerPrefs.GetInt("guestID");
    }
    
    public virtual int getID(){
        return PlayerPrefs.GetInt("gameID");
    }
    
    public virtual void setUserName(string name) {
        userName=name;
        PlayerPrefs.SetString("userName", name);
    }
    
    /// <summary>
    /// Only in-memory values are reset; nothing stored is written here, so getters that read
    /// storage, such as getUserName, getRelive or getBoxCount, still return the saved values.
    /// </summary>
    public virtual void clearData(){//清除玩的数据从user界面  selsect 界面用到
        userName = string.Empty;
        coins = 0;
        credits = 0;
        fuel = 0;
        reliveCount=0;
        clearCDCount=0;
        boxCount =0;
        boxKey =0;
        heroDataList.Clear();
        SkillLib.instance.resetSkDList();
    }
    
    public virtual string getUserName() {
        return PlayerPrefs.GetString("userName");
    }

    /// <summary>
    /// The arguments are used only on a first run, when PlayerPrefs has no "playerID" key;
    /// otherwise every counter is loaded from SaveGameManager and the arguments are ignored.
    /// </summary>
    public virtual void getLocalUserData(int coin, int credit, int fuels, int reliveCounts, int clearCDCounts, int boxCounts, int boxKeys) {
        if(PlayerPrefs.HasKey("playerID")){
            coins = SaveGameManager.instance().GetInt("coins");
            credits = SaveGameManager.instance().GetInt("credits");
            fuel = SaveGameManager.instance().GetInt("fuel");
            fuelTimeStamp = SaveGameManager.instance().GetInt("fuelTimeStamp");
            // A stored 0 is taken to mean no timestamp was saved, so it is replaced with the
            // current time and written back.
            if (fuelTimeStamp == 0) resetFuelTimeStamp();
            reliveCount = SaveGameManager.instance().GetInt("relive");
            clearCDCount = SaveGameManager.instance().GetInt("clearCD");
            boxCount = SaveGameManager.instance().GetInt("box");
            boxKey = SaveGameManager.instance().GetInt("boxKey");
        }else{
            // Each add method adds its argument onto the current field value and writes its key,
            // so a first run leaves the seeded values in storage.
            addCoins(coin);
            addCredits(credit);
            addFuel(fuels);
            resetFuelTimeStamp();
            addReliveCount(reliveCounts);
            addClearCDCount(clearCDCounts);
            addBoxCount(boxCounts);
            addBoxKey(boxKeys);
            TrackDMgr.instance.install();
            // Once this marker exists, every later call takes the loading branch above.
            PlayerPrefs.SetString("playerID","ScifiHeroes");
        }
    }
    
    public virtual int getDataTimeStamp(){
        // Returning -1 lets callers tell "never stored" apart from a stored 0.
        if(!PlayerPrefs.HasKey("dataTimeStamp")) return -1;
        return PlayerPrefs.GetInt("dataTimeStamp");
    }
    
    public virtual void setDataTimeStamp(int tStamp){
        PlayerPrefs.SetInt("dataTimeStamp",tStamp);
    }
    
    public virtual bool getServerUserData(string serverDataStr, int timeStamp){//从服务器获取到的数据
        return false;
    }
    
    public virtual string postDataToServer(){//上传数据到服务器
        // Built fresh on each call and kept in serverHash; map and equipment come from MapMgr and
        // EquipFactory at the moment of the call.
        serverHash = new Hashtable();
        serverHash["id"] = getID();
        serverHash["coins"]=coins;
        serverHash["credits"]=credits;
        serverHash["fuel"] = fuel;
        serverHash["relive"]=reliveCount;
        serverHash["clearCD"]=clearCDCount;
        serverHash["box"]=boxCount;
        serverHash["boxKey"]=boxKey;
        serverHash["map"] = MapMgr.formatMapInfo();
        serverHash["equipmentIDList"]=EquipFactory.equipmToStr();
        Hashtable learnObj = new Hashtable();
        foreach (string skStr in SkillLib.instance.skDList.Keys) {
            SkillTreeData skTree = (SkillTreeData)SkillLib.instance.skDList[skStr];
            int learnState = skTree.learnState;
            // Only skills in the learning or learned state are sent: learning ones carry their
            // start time, learned ones the JSON_LEARNED marker, and any other state is left out.
            if (learnState == SkillTreeData.LEARNING_STATE) {
                learnObj[skStr] = skTree.startLearnTime;
            } else if(learnState == SkillTreeData.LEARNED_STATE){
                learnObj[skStr] = SkillTreeData.JSON_LEARNED;
            }
        }
        serverHash["learnSkill"] = learnObj;
        serverHash["heroes"] = new Hashtable();
        Hashtable heroHash = serverHash["heroes"] as Hashtable;
        // Heroes are keyed by their type string, so two entries of the same type leave only the
        // later one in the upload.
        if(heroDataList.length>0){//if has data            
            for (int hi=0; hi<heroDataList.length; hi++) {
                HeroData heroD = heroDataList[hi] as HeroData;
                Hashtable heroInfo = new Hashtable();
                heroInfo["level"] = heroD.lv;
                heroInfo["exp"] = heroD.exp;
                heroInfo["isHired"] = heroD.isHired;
                heroInfo["isSelect"] = heroD.isSelect;
                heroInfo["skList"] = heroD.skillList;
                heroInfo["passiveList"] = heroD.passiveList;
                heroInfo["equips"] = heroD.equipmToString();
                heroInfo["hasTeacher"] = heroD.hasTeacher;
                heroHash[heroD.type]=heroInfo;
            }
        } else {
            // With no hero data loaded, the upload carries fixed starting records for MARINE and
            // HEALER only, each at level 1, hired and selected, with one skill and a preset
            // equipment string.
            heroHash[HeroData.MARINE] = new Boo.Lang.Hash {{"level",1},{"exp",0},{"isSelect",true},{"isHired",true},{"skList",new ArrayList(new string[] {"Space Cadet's March"})},{"passiveList",new ArrayList()},{"equips","Weapons_1015|Armors_2000"},{"hasTeacher",false}};
            heroHash[HeroData.HEALER] = new Boo.Lang.Hash {{"level",1},{"exp",0},{"isSelect",true},{"isHired",true},{"skList",new ArrayList(new string[] {"Shock Therapy"})},{"passiveList",new ArrayList()},{"equips","Weapons_1030|Armors_2016"},{"hasTeacher",false}};

        }

        return MiniJSON.jsonEncode(serverHash);
    }
    
    public virtual int getCoins(){
        return coins;
    }

    public virtual bool consumeCoins(int num){
        // The absolute value is used, so a negative argument is spent too: with 50 coins, num -30
        // leaves 20, and num 60 returns false without changing anything.
        if((coins-Mathf.Abs(num))<0)return false;
        coins = coins - Mathf.Abs(num);
        SaveGameManager.instance().SetInt("coins",coins);
        MsgCenter.instance.dispatch(new Message(MoneyTip.MONEY_CHANGE, this));
        // Both achievements grow by the same absolute amount that was deducted.
        AchievementManager.incrAchievementAmount("500_GOLD_SPENT", Mathf.Abs(num));
        AchievementManager.incrAchievementAmount("1000_GOLD_SPENT", Mathf.Abs(num));
        return true;
    }

    public virtual void addCoins(int num){
        // num is added as given, with no range check, so a negative value lowers coins without the
        // balance test consumeCoins makes.
        coins=coins+num;
        SaveGameManager.instance().SetInt("coins",coins);
        MsgCenter.instance.dispatch(new Message(MoneyTip.MONEY_CHANGE, this));
    }
    
    public virtual void addFuel(int num){
        fuel = fuel+num;
        SaveGameManager.instance().SetInt("fuel",fuel);
    }
    
    public virtual void resetFuelTimeStamp(){
        // Ticks are 100-nanosecond units; dividing by 10,000 and then by 1,000 gives whole
        // seconds, which are cast to int.
        fuelTimeStamp = (int)((System.DateTime.Now.Ticks/10000)/1000);
        SaveGameManager.instance().SetInt("fuelTimeStamp",fuelTimeStamp);
    }
    
    public virtual void setFuelTimeStamp(int tempTimeStamp){
        fuelTimeStamp = tempTimeStamp;
        SaveGameManager.instance().SetInt("fuelTimeStamp",fuelTimeStamp);
    }
    
    public virtual int getFuelTimeStamp(){
        return fuelTimeStamp;
    }
    
    public virtual int getFuel(){
        return fuel;
    }
    
    public virtual void addReliveCount(int num){
        reliveCount = reliveCount+num;
        SaveGameManager.instance().SetInt("relive",reliveCount);
    }
    
    public virtual int getRelive(){
        // Reads the stored value rather than the field; the two agree after each add or consume
        // call, since each writes the key, but not after clearData.
        return SaveGameManager.instance().GetInt("relive");
    }
    
    public virtual void addClearCDCount(int num){
        clearCDCount = clearCDCount+num;
        SaveGameManager.instance().SetInt("clearCD",clearCDCount);
    }
    
    public virtual int getClearCD(){
        return SaveGameManager.instance().GetInt("clearCD");
    }
    
    public virtual void addBoxCount(int num){
        boxCount = boxCount+num;
        SaveGameManager.instance().SetInt("box",boxCount);
    }
    
    public virtual void addBoxCount(int num, bool isTutorial){
        // The count is stored first; the dialog appears only when isTutorial is set and TutorialUI
        // still reports the CHANCEBOX tutorial as due.
        addBoxCount(num);
        if(isTutorial && TutorialUI.instance.isShowTutorial(TutorialUI.CHANCEBOX)){
            TutorialUI.instance.showDialog(TutorialUI.CHANCEBOX, "You've found a Spoils of War Chest!  Who knows what's in here?  If only you had a key!");
        }
    }
    
    public virtual void addBoxKey(int num){
        boxKey = boxKey + num;
        SaveGameManager.instance().SetInt("boxKey",boxKey);
    }
       
    public virtual void addBoxKey(int num, bool isTutorial){
        addBoxKey(num);
        if(isTutorial && TutorialUI.instance.isShowTutorial(TutorialUI.BOX_KEY) ){
            // The text depends on whether the chest tutorial is still due: if so, the player is
            // pointed at the chests, otherwise the key is described on its own.
            if( TutorialUI.instance.isShowTutorial(TutorialUI.CHANCEBOX) ){
                TutorialUI.instance.showDialog(TutorialUI.BOX_KEY, "You've got a key!  Now go tap on the Spoils of War Chests and see what's inside!");
            }else{
                TutorialUI.instance.showDialog(TutorialUI.BOX_KEY, "What does this key open? Could be a Chest Key.  No telling what's in one of those.");
            }
        }
    }
    
    public virtual int getBoxCount(){
        return SaveGameManager.instance().GetInt("box");
    }
    
    public virtual int getBoxKeyCount(){
        return SaveGameManager.instance().GetInt("boxKey");
    }
    
    public virtual int getCredits(){
        return credits;
    }
    
    public virtual bool consumeCredits(int num){
        // Same balance test and absolute-value rule as consumeCoins, but no achievement is
        // counted.
        if((credits-Mathf.Abs(num))<0)return false;
        credits = credits - Mathf.Abs(num);
        SaveGameManager.instance().SetInt("credits",credits);
        MsgCenter.instance.dispatch(new Message(MoneyTip.MONEY_CHANGE, this));
        return true;
    }
    
    public virtual bool consumeFuel(int num){
        if((fuel-Mathf.Abs(num))<0){
            return false;
        }else{
            // The timestamp is refreshed before the deduction, using the fuel level before
            // spending: at 100 fuel, spending 10 resets it and leaves 90, while at 99 it is kept.
            if(fuel>=100){
                resetFuelTimeStamp();
                
            }
            fuel = fuel - Mathf.Abs(num);
            SaveGameManager.instance().SetInt("fuel",fuel);
            return true;
        }
    }

   public virtual bool consumeReliveCount(int num){
        // The consume methods from here on share one pattern: return false and change nothing if
        // the absolute amount exceeds the count, otherwise subtract it and store it.
        if((reliveCount-Mathf.Abs(num))<0){
            return false;
        }else{
            reliveCount = reliveCount - Mathf.Abs(num);
            SaveGameManager.instance().SetInt("relive",reliveCount);
            return true;
        }
    }

   public virtual bool consumeClearCDCount(int num){
        if((clearCDCount-Mathf.Abs(num))<0){
            return false;
        }else{
            clearCDCount = clearCDCount - Mathf.Abs(num);
            SaveGameManager.instance().SetInt("clearCD",clearCDCount);
            return true;
        }
    }

   public virtual bool consumeBoxCount(int num){
        if((boxCount-Mathf.Abs(num))<0){
            return false;
        }else{
            boxCount = boxCount - Mathf.Abs(num);
            SaveGameManager.instance().SetInt("box",boxCount);
            return true;
        }
    }
    
   public virtual bool consumeBoxKey(int num){
        if((boxKey-Mathf.Abs(num))<0){
            return false;
        }else{
            boxKey = boxKey - Mathf.Abs(num);
            SaveGameManager.instance().SetInt("boxKey",boxKey);
            return true;
        }
    }

    public virtual void addCredits(int num){
        // Runs before the balance changes and on every call, including num 0.
        BackCall = 1;
        credits=credits+num;
        SaveGameManager.instance().SetInt("credits",credits);
        MsgCenter.instance.dispatch(new Message(MoneyTip.MONEY_CHANGE, this));
    }
    
    public virtual void saveAllheroes(){
        // Each hero is written with SetStringNoSave, and the loop ends with a single saveToFile
        // call for all of them.
        foreach (HeroData h in heroDataList) {
            saveHeroData(h);
        }
        SaveGameManager.instance().saveToFile();
    }
        
    /// <summary>
    /// Returns the table it stored, so a caller can reuse the record without decoding the JSON
    /// again.
    /// </summary>
    public virtual Hashtable saveHeroData(HeroData heroD){
        Hashtable heroInfo = new Hashtable();
        heroInfo["level"] = heroD.lv;
        heroInfo["exp"] = heroD.exp;
        heroInfo["isHired"] = heroD.isHired;
        heroInfo["skList"] = heroD.skillList;
        heroInfo["passiveList"] = heroD.passiveList;
        heroInfo["equips"] = heroD.equipmToString();
        heroInfo["isSelect"] = heroD.isSelect;
        heroInfo["hasTeacher"] = heroD.hasTeacher;
        string dataStr = MiniJSON.jsonEncode(heroInfo);
        // The hero type is the storage key, the same key getHeroData looks up.
        SaveGameManager.instance().SetStringNoSave(heroD.type,dataStr);
        return heroInfo;
    }
    
    /// <summary>
    /// Unlike the public overload, this writes with SetString and takes an already built table.
    /// </summary>
    private void saveHeroData(string type, Hashtable heroInfo){
        string dataStr = MiniJSON.jsonEncode(heroInfo);
        SaveGameManager.instance().SetString(type,dataStr);
    }
    
    /// <summary>
    /// Lookup order: server data when online is true and serverData is set, then the stored JSON
    /// for this type, then a built-in default record.
    /// </summary>
    public virtual Hashtable getHeroData(string heroType, bool online){
       //from online
        Hashtable heroInfo;
       if(online && serverData !=null ){ 
           heroInfo = serverData[heroType] as Hashtable;
           // This can be null when the server data has no entry for this type; the local store is
           // not consulted then.
           return heroInfo;
       }
 
        
        if(SaveGameManager.instance().HasKey(heroType)){
            string dataStr = SaveGameManager.instance().GetString(heroType);
            heroInfo = MiniJSON.jsonDecode(dataStr) as Hashtable;
            return heroInfo;
        }else{//save initialized default data for new games
            // The default record is only returned here; it is not written to SaveGameManager.
            heroInfo = new Hashtable();
            heroInfo["level"] = 1;
            heroInfo["exp"] = 0;
            heroInfo["skList"] = new ArrayList();
            heroInfo["passiveList"] = new ArrayList();
            heroInfo["hasTeacher"] = false;
            // HEALER, MARINE, TANK and WIZARD start hired and selected; every other type starts
            // neither.
            if(heroType == HeroData.HEALER || heroType == HeroData.MARINE|| heroType == HeroData.TANK
           || heroType == HeroData.WIZARD ){
           heroInfo["isHired"] = true;
           heroInfo["isSelect"] = true;
            }else{
            heroInfo["isHired"] = false;
           heroInfo["isSelect"] = false;
            }
            heroInfo["equips"] = "";
            return heroInfo;
        }
    }
    
    public virtual void savePackage(){//保存pack的数据
        // The whole package is stored as the single string EquipFactory.equipmToStr returns, the
        // same form postDataToServer sends.
        string equipList = EquipFactory.equipmToStr();
        SaveGameManager.instance().SetString("equipmentIDList",equipList);
    }
    
    public virtual string getPackage(){//得到pack的数据
        return SaveGameManager.instance().GetString("equipmentIDList");
    }
    
    public virtual void saveMapInfo(){
        // The same table postDataToServer sends under "map", stored here as a JSON string.
        Hashtable datHash = MapMgr.formatMapInfo();
        string saveStr = MiniJSON.jsonEncode(datHash);
        SaveGameManager.instance().SetString("map",saveStr);
    }
    
    public virtual object getMapInfo(string planetName){
        // The whole map JSON is decoded on every call, and only the entry for planetName is
        // returned.
        string dataStr = SaveGameManager.instance().GetString("map");
        Hashtable datHash = MiniJSON.jsonDecode(dataStr) as Hashtable;
        return datHash[planetName];
    }
	
	
    public virtual void saveSKLearnInfo(string skInfo){//保存SKillTreePanel的数据
        SaveGameManager.instance().SetString(SkillTreePanel.SKILL_LEARN_INFO,skInfo);
    }
   
    public virtual Hashtable getSKLearnInfo(){
        // Reads back the string saveSKLearnInfo stored under SkillTreePanel.SKILL_LEARN_INFO and
        // decodes it as a table.
        string dataStr = SaveGameManager.instance().GetString(SkillTreePanel.SKILL_LEARN_INFO);
        return MiniJSON.jsonDecode(dataStr) as Hashtable;
    }

    public virtual void setFriendList(ArrayList flist){
    }
    
    /*
    *get set user info for track
    */
    
    public virtual void spentCoins(int num){
        // A running total in PlayerPrefs that is separate from the coin balance; num is added as
        // given, and a missing key starts the total from 0.
        int tempSptCoins = PlayerPrefs.GetInt("sptCoins");
        tempSptCoins = tempSptCoins + num;
        PlayerPrefs.SetInt("sptCoins",tempSptCoins);
    }
    
    public virtual int getSpentCoins(){
        return PlayerPrefs.GetInt("sptCoins");
    }
    
    public virtual void spentCredits(int num){
        // Kept like the coin total above, under its own "sptCredits" key.
        int tempSptCredits = PlayerPrefs.GetInt("sptCredits");
        tempSptCredits = tempSptCredits + num;
        PlayerPrefs.SetInt("sptCredits",tempSptCredits);
    }
    
    public virtual int getSpentCredits(){
        return PlayerPrefs.GetInt("sptCredits");
    }
    
    public virtual void totalPlayTime(int num){
        // Accumulates under "totalPlayTime"; getTotalPlayTime reports it in units sixty times
        // larger.
        int tempTotalPlayTime = PlayerPrefs.GetInt("totalPlayTime");
        tempTotalPlayTime = tempTotalPlayTime + num ;
        PlayerPrefs.SetInt("totalPlayTime",tempTotalPlayTime);
    }
    
    public virtual int getTotalPlayTime(){
        // Integer division truncates: a stored 150 gives 2.
        return (PlayerPrefs.GetInt("totalPlayTime")/60);
    }
    
    public virtual void frdNum(int num){
        // Overwrites the stored number instead of adding to it, unlike the totals above.
        PlayerPrefs.SetInt("frdNum",num);
    }
    
    public virtual int getFrdNum(){
        return PlayerPrefs.GetInt("frdNum");
    }

}
