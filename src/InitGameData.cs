/*
 * Runs the game's boot loading sequence. A Start coroutine fetches, caches and installs each data
 * set in stages, while a progress bar and rotating hint texts show activity. Most stages read a
 * name and version pair from GameConfig and use a copy already saved under
 * Application.persistentDataPath if there is one; otherwise they download from GameConfig.dataUrl
 * and save the result, falling back to a TextAsset on this component when the download fails or
 * there is no network. The config loads first because later names, versions and URLs come from it,
 * and game XML and skills are installed before user and hero data are built from them. Static
 * flags outlive scene reloads, so a finished sequence is not repeated, and Update changes scene
 * once CacheMgr reports loading done.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using System.Xml;
using System;
using System.IO;
using System.Security.Cryptography;

[System.Serializable]
public class InitGameData : MonoBehaviour
{
    /// <summary>
    /// Bundled copy of the game XML, used when the gameData download fails or there is no network;
    /// it may hold plain XML or bytes that need xorBytes.
    /// </summary>
    public TextAsset gameDataXml;
    public TextAsset heroSkillList;
    public TextAsset eftData;
    public TextAsset planetAInfo;
    public TextAsset dialogue;
    //--------hero animations --------
    public TextAsset XMLTankAct;
    public TextAsset XMLTankBone;

    public TextAsset XMLPriestAct;
    public TextAsset XMLPriestBone;

    public TextAsset XMLMarineAct;
    public TextAsset XMLMarineBone;

    public TextAsset XMLDruidaAct;
    public TextAsset XMLDruidaBone;

    public TextAsset XMLDruidbAct;
    public TextAsset XMLDruidbBone;

    public TextAsset XMLCowboyAct;
    public TextAsset XMLCowboyBone;

    public TextAsset XMLWizardAct;
    public TextAsset XMLWizardBone;

    public TextAsset XMLHealerAct;
    public TextAsset XMLHealerBone;

    public TextAsset XMLTrainerAct;
    public TextAsset XMLTrainerBone;
    //-----------------------------------
    public TextAsset newsXml;
    /// <summary>
    /// Bundled news text, used as the defeat string when the news file can't be downloaded.
    /// </summary>
    public TextAsset gameConfig;
	
    /// <summary>
    /// Shared with cacheMgr in Start and stepped from 0.1 to 1 as the loading stages finish.
    /// </summary>
    public UIProgressBar progressBar;
    
	/// <summary>
	/// Static, so the CacheMgr instance made from cacheMgrPrb is shared by every InitGameData and
	/// kept across scene reloads.
	/// </summary>
	[System.NonSerialized]
	public static CacheMgr cacheMgr;
    public GameObject cacheMgrPrb;

    public SpriteText loadingHint;
    /// <summary>
    /// Holds the hint lines from Awake; randomFunText picks one at random.
    /// </summary>
    private UnityScript.Lang.Array funTxtAry;
    /// <summary>
    /// Set in Awake only while initDataComplete is still false, marking that a first-time load is
    /// running.
    /// </summary>
    [System.NonSerialized]
    public static bool isStart = false;
    /// <summary>
    /// Becomes true only after the last stage of Start; while it is false, a new Start runs the
    /// whole sequence again, including after a stage ends it early with yield break.
    /// </summary>
    [System.NonSerialized]
    static bool initDataComplete = false;
    /// <summary>
    /// Whole seconds since level load at the last resetSlowConnectionDetection call; it is 0 until
    /// the first call, so a reset is needed before timing a request.
    /// </summary>
    [System.NonSerialized]
    public static int downloadBeginTime;
    [System.NonSerialized]
    public static int downloadLasted;
    /// <summary>
    /// Starts true so no slow-connection alert can appear before Start clears it;
    /// showSlowConnectionAlert sets it back after one alert, and Start sets it again when loading
    /// ends.
    /// </summary>
    [System.NonSerialized]
    public static bool showingAlert = true;
    /// <summary>
    /// Starts the ten-second window that detectSlowConnection measures; Start calls it before some
    /// downloads and local reads.
    /// </summary>
    public void resetSlowConnectionDetection() {
        downloadBeginTime = (int)Time.timeSinceLevelLoad;
    }
    /// <summary>
    /// Called from Update every frame. For example, a reset at 3.7 s stores 3, and at 13.1 s the
    /// difference of 10.1 is over 10, so the alert is requested.
    /// </summary>
    public void detectSlowConnection() {
        if (Time.timeSinceLevelLoad - downloadBeginTime > 10) {
           showSlowConnectionAlert();            
        }
    }
    /// <summary>
    /// Shows at most one alert per loading run, because showingAlert stays true until Start clears
    /// it again.
    /// </summary>
    public void showSlowConnectionAlert() {
        if (!showingAlert) {
            Alert.show("Current internet connection is slow. Maybe you should try again later.");
            showingAlert = true;
        }
    }

    /// <summary>
    /// Keeps the screen awake while data loads; Update puts the system setting back once loading is
    /// done.
    /// </summary>
    public void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Unity's object bool test is false for a missing or destroyed object, so the prefab is
        // instantiated only when no live CacheMgr is held.
        if (!cacheMgr){
            GameObject gObj = (GameObject) Instantiate(cacheMgrPrb);
            cacheMgr = (CacheMgr)gObj.GetComponent("CacheMgr");
        }
        print("initgameResource");

        // The hint array is rebuilt on every Awake, even when loading has already finished.
        if (!initDataComplete) isStart = true;
        funTxtAry = new string[]{"Taking the Quantum Leap",
                                 "Calibrating the Gas Chromatograph",
                                 "Weighing the Graviton",
                                 "Replicating a Clone",
                                 "Cleaning up Space Debris",
                                 "Engineering the Pyramids",
                                 "Vacationing the Multiverse",
                                 "Playing near a Black Hole",
                                 "Outrunning a White Dwarf",
                                 "Updating Social Status",
                                 "Cutting the Cosmic Web",
                                 "Stopping Healbot from going Rogue",
                                 "Riding a Tachyon Wave"};
    }

    public void setHint(string txt) {
    }

    /// <summary>
    /// Called by name through InvokeRepeating in Start, so renaming it breaks the timer.
    /// </summary>
    public void randomFunText() {
        // Both Random.Range arguments are ints, so the int overload returns 0 up to length minus
        // one; with 13 lines the index is 0 to 12, and the Floor leaves it unchanged.
        string funText = (string)funTxtAry[(int)Mathf.Floor(UnityEngine.Random.Range(0, funTxtAry.length))];
        loadingHint.Text = funText;
    }

    public void addHint(string txt) {
    }
    
    /// <summary>
    /// Runs as a coroutine: each yield on a WWW waits for that request, so the stages run strictly
    /// one after another while Update keeps running every frame.
    /// </summary>
    public IEnumerator Start()
    {
		// Changes the hint at once and then every 5 seconds for as long as this component is
		// enabled.
		InvokeRepeating("randomFunText", 0, 5);	
		cacheMgr.progressBar = progressBar;
        // All loading is skipped once a previous run has finished, so a later visit to this scene
        // only wires up the progress bar and hint timer.
        if (!initDataComplete) {			
            MusicManager.bgMusicFade(false, 1);
            IABHandler.initIAB();
            WWW w=null;
            DateTime date = DateTime.Now;
            // Allows the slow-connection alert only while this loading sequence is running.
            showingAlert = false;
            // A guest account is needed when no ID is held or no "gameID" preference exists. A
            // cached guest ID is used first; otherwise registration is tried only when there is a
            // network.
            if (UserInfo.instance.getID() == -1 || !PlayerPrefs.HasKey("gameID")) {
                if (UserInfo.instance.hasCacheGuestID()) {
                    UserInfo.instance.setID(UserInfo.instance.getCacheGuestID());
                }
                else if (GData.hasNetwork()) {
                    // The registration form sends the "register" action and a JSON object whose
                    // email and nickname are both the TrackDMgr session value.
                    WWWForm form = new WWWForm();
                    form.AddField("action", "register");
                    var guestData = new Hashtable();
                    guestData.Add("email", TrackDMgr.session);
                    guestData.Add("nickname", TrackDMgr.session);

                    form.AddField("data", MiniJSON.jsonEncode(guestData));

                    // Unlike the stages that follow, this request is sent without
                    // resetSlowConnectionDetection, so the slow-connection timer is not restarted
                    // for it.
                    w = new WWW(ServerProxy.url + "sw2/dataDev2.php", form);
                    yield return w;
                    // A failed registration only shows an alert; loading goes on, and the ID may
                    // still be -1.
                    if (!string.IsNullOrEmpty(w.error))
                    {
                        
                        Alert.show("Download game config file fail. Please check your network!", true);
                    }
                    else
                    {

                        Hashtable result = MiniJSON.jsonDecode(w.text) as Hashtable;
                        print("get guest id: " + w.text);

                        // The new ID is stored and cached only when the response holds an "id"
                        // entry; anything else leaves the user without an ID.
                        if (result["id"] != null)
                        {
                            UserInfo.instance.setID(Convert.ToInt32(result["id"]));
                            UserInfo.instance.cacheGuestID();
                            UserInfo.instance.setUserName(TrackDMgr.session);

                            TrackDMgr.instance.guestConvert();
                        }
                    }
                }
                else {
                     Alert.show("Download game config file fail. Please check your network!", true);
                 }
            }else{
                print("UserInfo.instance.getID()-> " +UserInfo.instance.getID());
            }
            // Picks one of two config variants from the user ID. ID 12345 gives 1 and 12344 gives
            // 0, but C# keeps the sign, so an ID of -1 gives -1 and a file named gameConfig-1_.
            int abTestNum = UserInfo.instance.getID()%2;
            //------------------------------- init Game Config------------------------------
            if (GData.hasNetwork())
            {
		         if(StagingSwitch.stagingEnvironment()){
		              // The random query value is the current tick count, so each request has a
		              // new URL and can't be answered from an HTTP cache.
		              w = new WWW(ServerProxy.cdn+"sw/gameData/gameConfig"+abTestNum+"_"+TrackDMgr.getXMLVersion()+".xml?random=" + date.Ticks);
		         }else{
		              w = new WWW(ServerProxy.cdn+"sw/gameData/gameConfig"+ abTestNum+"_"+TrackDMgr.getXMLVersion()+".xml?random=" + date.Ticks);
		         }
                yield return w;
                // When the download fails, the copy saved by an earlier successful run is read
                // instead.
                if (!string.IsNullOrEmpty(w.error))
                {
                    //load from local.
                    w = new WWW("file://" + Application.persistentDataPath + "/gameConfig.xml");
                    resetSlowConnectionDetection();
                    yield return w;
                    // Without a downloaded or saved config no later stage can get its names or
                    // URLs, so the coroutine stops here and initDataComplete stays false.
                    if (w.error != null)
                    {
                        Alert.show("Download game config file fail. Please restart game!", true);
                        yield break;
                    }
                    GameConfig.init(w.text);
                    GameConfig.toString();
                    w.Dispose();
                }
                else
                {

                    //保存之
                    GameConfig.init(w.text);
                    GameConfig.toString();

                    // The downloaded config is saved as plain text at the path the offline
                    // branches read.
                    string filePath = Application.persistentDataPath + "/gameConfig.xml";

                    // If the write throws, the file is deleted so that a partly written config is
                    // not read on a later offline start.
                    try
                    {
                        System.IO.File.WriteAllText(filePath, w.text);
                    }
                    catch (Exception ex)
                    {
                        System.IO.File.Delete(filePath);
                    }
                    w.Dispose();
                }
            } else {
                //load from local.
                w = new WWW("file://" + Application.persistentDataPath + "/gameConfig.xml");
                yield return w;
                if (w.error != null)
                {
                    Alert.show("Download game config file fail. Please restart game!", true);
                    yield break;
                }
                GameConfig.init(w.text);
                GameConfig.toString();
                w.Dispose();
            }
            //-----------------------------------------init heroSkill-----------------------------------
            progressBar.Value = 0.1F;

            // GameConfig entries hold the file name at index 0 and its version at index 1; both
            // make up the cache path and the download URL.
            string skName = GameConfig.heroSkill[0];
            string skVer = GameConfig.heroSkill[1];
            byte[] decryptedBytes;
            string xmlData;
            // The true flag marks a cache entry saved through xorBytes; the saved file is named
            // version, then CacheMgr.mixKey, then name.
            if (CacheMgr.isSaveToLocal(skName, skVer, true))
            {
                w = new WWW("file://" + Application.persistentDataPath + "/" + skVer + CacheMgr.mixKey + skName);
                yield return w;
                // Data that starts with the bytes of an XML declaration is used as is, and
                // anything else is passed through xorBytes and bytesToString first. Data shorter
                // than four bytes makes this indexing throw IndexOutOfRangeException.
                if (w.bytes[0] == '<' && w.bytes[1] == '?' && w.bytes[2] == 'x' && w.bytes[3] == 'm') {
                    SkillLib.instance.setList(w.text);
                }
                else {
                    decryptedBytes = SaveGameManager.instance().xorBytes(w.bytes);
                    xmlData = SaveGameManager.instance().bytesToString(decryptedBytes);
                     SkillLib.instance.setList(xmlData);
                }
            }
            else
                if (GData.hasNetwork())
                {
                    w = new WWW(GameConfig.dataUrl + skName);
                    resetSlowConnectionDetection();
                    yield return w;
                    if (!string.IsNullOrEmpty(w.error))
                    {
                        // On a failed download the bundled heroSkillList is used, with the same
                        // XML-prefix test as the cached file.
                        if (heroSkillList.bytes[0] == '<' && heroSkillList.bytes[1] == '?' && heroSkillList.bytes[2] == 'x' && heroSkillList.bytes[3] == 'm') {
                            SkillLib.instance.setList(heroSkillList.text);
                        }
                        else {
                             decryptedBytes = SaveGameManager.instance().xorBytes(heroSkillList.bytes);
                             xmlData = SaveGameManager.instance().bytesToString(decryptedBytes);
                             SkillLib.instance.setList(xmlData);
                        }
                    }
                    else
                    {
                         // The skill list uses the downloaded text directly, and the cache gets an
                         // xorBytes copy that the cached branch decodes on the next start.
                         SkillLib.instance.setList(w.text);
                        CacheMgr.saveToLocal(skName, 
                                            SaveGameManager.instance().xorBytes(w.bytes), 
                                            skVer, "heroSkills", true);
                        w.Dispose();
                    }
                }
                else
                {
                    if (heroSkillList.bytes[0] == '<' && heroSkillList.bytes[1] == '?' && heroSkillList.bytes[2] == 'x' && heroSkillList.bytes[3] == 'm') {
                        SkillLib.instance.setList(heroSkillList.text);
                    }
                    else {
                        decryptedBytes = SaveGameManager.instance().xorBytes(heroSkillList.bytes);
                        xmlData = SaveGameManager.instance().bytesToString(decryptedBytes);
                        SkillLib.instance.setList(xmlData);
                    }
                }
            //------------------------------initGameData--------------------------------
            progressBar.Value = 0.2F;

            // Game data follows the same cache, download and bundled-fallback pattern as the skill
            // list; the user, reward and hero steps below read from it.
            string gDataName = GameConfig.gameData[0];
            string gDataVer = GameConfig.gameData[1];
            if (CacheMgr.isSaveToLocal(gDataName, gDataVer, true))
            {    
                w = new WWW("file://" + Application.persistentDataPath + "/" + gDataVer + CacheMgr.mixKey + gDataName);                 
                resetSlowConnectionDetection();
                yield return w;
                if (w.bytes[0] == '<' && w.bytes[1] == '?' && w.bytes[2] == 'x' && w.bytes[3] == 'm') {
                    GData.setXmlData(w.text);
                }
                else {
                decryptedBytes = SaveGameManager.instance().xorBytes(w.bytes);
                xmlData = SaveGameManager.instance().bytesToString(decryptedBytes);
                GData.setXmlData(xmlData);
                }
            }
            else
            if (GData.hasNetwork())
            {
                w = new WWW(GameConfig.dataUrl + gDataName);
                yield return w;
                if (!string.IsNullOrEmpty(w.error)) {
                    if (gameDataXml.bytes[0] == '<' && gameDataXml.bytes[1] == '?' && gameDataXml.bytes[2] == 'x' && gameDataXml.bytes[3] == 'm') {
                        GData.setXmlData(gameDataXml.text);
                    }
                    else {
                        decryptedBytes = SaveGameManager.instance().xorBytes(gameDataXml.bytes);
                        xmlData = SaveGameManager.instance().bytesToString(decryptedBytes);
                        GData.setXmlData(xmlData);
                    }
                }
                else
                {
                    GData.setXmlData(w.text);
                    CacheMgr.saveToLocal(gDataName, 
                                         SaveGameManager.instance().xorBytes(w.bytes), 
                                         gDataVer, "gameData", true);
                    w.Dispose();
                }
            }
            else
            {
                if (gameDataXml.bytes[0] == '<' && gameDataXml.bytes[1] == '?' && gameDataXml.bytes[2] == 'x' && gameDataXml.bytes[3] == 'm') {
                    GData.setXmlData(gameDataXml.text);
                }
                else {
                    decryptedBytes = SaveGameManager.instance().xorBytes(gameDataXml.bytes);
                    xmlData = SaveGameManager.instance().bytesToString(decryptedBytes);
                    GData.setXmlData(xmlData);
                }
            }
            //----------------------------------init defeat String -----------
            progressBar.Value = 0.3F;

            string newsName = GameConfig.news[0];
            string newsVer = GameConfig.news[1];
            // News is cached without xorBytes and saved under version plus name, with no mixKey,
            // so it is read back as plain text.
            if (CacheMgr.isSaveToLocal(newsName, newsVer, false))
            {
                w = new WWW("file://" + Application.persistentDataPath + "/" + newsVer + newsName);                
                yield return w;
                GData.setDefeatStr(w.text);
            }
            else if (GData.hasNetwork())
            {
                w = new WWW(GameConfig.dataUrl + newsName);
                resetSlowConnectionDetection();
                yield return w;
                if (!string.IsNullOrEmpty(w.error))
                {
                     GData.setDefeatStr(newsXml.text);
                }
                else
                {
                    GData.setDefeatStr(w.text);
                    // Saved as the response text rather than bytes, because this entry is not
                    // passed through xorBytes.
                    CacheMgr.saveToLocal(newsName, w.text,
                                         newsVer, "news", false);
                    w.Dispose();
                }
            } else {
                GData.setDefeatStr(newsXml.text);
            }
            //------------------init UserInfo Data------------------
            progressBar.Value = 0.4F;
            // User totals come from GData's XML before the hero data is built; both read the data
            // installed by the game data stage above.
            initUserInfoData();
            GData.initRewardInfo();
            initHeroData();
            randomFunText();
            //-----------------init Level Data------------------
            progressBar.Value = 0.5F;

            string lvName = GameConfig.levelconfig[0];
            string lvVer = GameConfig.levelconfig[1];
            // Level data feeds initEnergy below, so this stage must finish before that call.
            if (CacheMgr.isSaveToLocal(lvName, lvVer, true))
            {
                w = new WWW("file://" + Application.persistentDataPath + "/" + lvVer + CacheMgr.mixKey + lvName);
                yield return w;
                print("PlanetAlevelInfo from file sys:" + w.url);
                if (w.bytes[0] == '<' && w.bytes[1] == '?' && w.bytes[2] == 'x' && w.bytes[3] == 'm') {
                    LevelMgr.planetAInfo = w.text;
                }
                else {
                    decryptedBytes = SaveGameManager.instance().xorBytes(w.bytes);
                    xmlData = SaveGameManager.instance().bytesToString(decryptedBytes);
                    LevelMgr.planetAInfo = xmlData;
                }
            }
            else if (GData.hasNetwork())
            {
                w = new WWW(GameConfig.dataUrl + lvName);
                resetSlowConnectionDetection();
                yield return w;

                if (!string.IsNullOrEmpty(w.error))
                {
                    print("load PlanetAlevelInfo.txt-->" + w.error);
                    // The bundled level asset is checked for a JSON array start instead of an XML
                    // declaration; when it doesn't match, it is passed through xorBytes like the
                    // other assets.
                    if (planetAInfo.bytes[0] == '[' && planetAInfo.bytes[1] == '{' && planetAInfo.bytes[2] == '"' ) {
                        LevelMgr.planetAInfo = planetAInfo.text;
                    }
                    else {
                        decryptedBytes = SaveGameManager.instance().xorBytes(planetAInfo.bytes);
                        xmlData = SaveGameManager.instance().bytesToString(decryptedBytes);
                        LevelMgr.planetAInfo = xmlData;
                    }
                }
                else
                {
                    LevelMgr.planetAInfo = w.text;
                    print("PlanetAlevelInfo from server!");
                    // The cache gets an xorBytes copy while LevelMgr keeps the plain response
                    // text.
                    CacheMgr.saveToLocal(lvName, SaveGameManager.instance().xorBytes(w.bytes),
                                         lvVer, "PlanetAlevelInfo", true);
                    w.Dispose();
                }
            }
            else
            {
                print("PlanetAlevelInfo from editor!");
                 if (planetAInfo.bytes[0] == '[' && planetAInfo.bytes[1] == '{' && planetAInfo.bytes[2] == '"' ) {
                    LevelMgr.planetAInfo = planetAInfo.text;
                }
                else {
                    decryptedBytes = SaveGameManager.instance().xorBytes(planetAInfo.bytes);
                    xmlData = SaveGameManager.instance().bytesToString(decryptedBytes);
                    LevelMgr.planetAInfo = xmlData;
                }
            }

            // Effect data comes only from the bundled asset, with no cache or download step.
            GData.setEftXmlData(eftData.text);
            print("setEftXmlData completed");
            // Must run after LevelMgr.planetAInfo is set, since it reads energy values from that
            // JSON.
            initEnergy();
            print("initEnergy completed");
			
			AnimaFileMgr.initEftActData();
			AnimaFileMgr.initEftBoneData();

			print ("loading hero animations..");
			addHint ("\nloading hero animations..");
            //--------------------------------------------animations-------------------
            AnimaFileMgr.initHeroActData(HeroData.TANK, XMLTankAct.text);
            AnimaFileMgr.initHeroBoneData(HeroData.TANK, XMLTankBone.text);
            AnimaFileMgr.initHeroActData(HeroData.PRIEST, XMLPriestAct.text);
            AnimaFileMgr.initHeroBoneData(HeroData.PRIEST, XMLPriestBone.text);
            AnimaFileMgr.initHeroActData(HeroData.MARINE, XMLMarineAct.text);
            AnimaFileMgr.initHeroBoneData(HeroData.MARINE, XMLMarineBone.text);

            // Both druid animation sets use the DRUID key with an "A" or "B" suffix, so each set
            // keeps its own entry.
            AnimaFileMgr.initHeroActData(HeroData.DRUID + "A", XMLDruidaAct.text);
            AnimaFileMgr.initHeroBoneData(HeroData.DRUID + "A", XMLDruidaBone.text);
            AnimaFileMgr.initHeroActData(HeroData.DRUID + "B", XMLDruidbAct.text);
            AnimaFileMgr.initHeroBoneData(HeroData.DRUID + "B", XMLDruidbBone.text);

            AnimaFileMgr.initHeroActData(HeroData.COWBOY, XMLCowboyAct.text);
            AnimaFileMgr.initHeroBoneData(HeroData.COWBOY, XMLCowboyBone.text);

            AnimaFileMgr.initHeroActData(HeroData.WIZARD, XMLWizardAct.text);
            AnimaFileMgr.initHeroBoneData(HeroData.WIZARD, XMLWizardBone.text);

            AnimaFileMgr.initHeroActData(HeroData.HEALER, XMLHealerAct.text);
            AnimaFileMgr.initHeroBoneData(HeroData.HEALER, XMLHealerBone.text);

            AnimaFileMgr.initHeroActData(HeroData.TRAINER, XMLTrainerAct.text);
            AnimaFileMgr.initHeroBoneData(HeroData.TRAINER, XMLTrainerBone.text);
			addHint ("complete!");
            //----------------------init  dialogue--------
            progressBar.Value = 0.8F;
            FlurryKit.startSession();
            string dialogName = GameConfig.dialogue[0];
            string dialogVer = GameConfig.dialogue[1];
           
            // Dialogue is cached without xorBytes, so it is read back as plain text.
            if (CacheMgr.isSaveToLocal(dialogName, dialogVer,false))
            {
                w = new WWW("file://" + Application.persistentDataPath + "/" + dialogVer + dialogName);
                yield return w;
                Dialogue.dialogueInfo = w.text;
            }
            else
            if (GData.hasNetwork())
            {
                w = new WWW(GameConfig.dataUrl + dialogName);
                resetSlowConnectionDetection();
                yield return w;
                if (!string.IsNullOrEmpty(w.error))
                {
                    // Only this stage warns about a lost connection when its download fails; it
                    // then uses the bundled dialogue.
                    Alert.show("The internet connection seems to be lost. Please try again later.");
                    Dialogue.dialogueInfo = dialogue.text;
                }
                else
                {
                    Dialogue.dialogueInfo = w.text;
                    CacheMgr.saveToLocal(dialogName, w.text,
                                         dialogVer, "dialogue", false);
                    w.Dispose();
                }
            }
            else
            {
                Dialogue.dialogueInfo = dialogue.text;
            }

            //------------------------- init clientMustBeData------------------------------
            progressBar.Value = 0.9F;
            bool hasNetwork = GData.hasNetwork();

            randomFunText();

            // The DLC list has no bundled fallback. With no saved copy and either no network or a
            // failed download, CacheMgr.mustBeData is left as it was.
            string dlcName = GameConfig.dlc[0];
            string dlcVer = GameConfig.dlc[1];
            if (CacheMgr.isSaveToLocal(dlcName, dlcVer, false))
            {
                w = new WWW("file://" + Application.persistentDataPath + "/" + dlcVer + dlcName);                 
                resetSlowConnectionDetection();
                yield return w;
                CacheMgr.mustBeData = (Hashtable)MiniJSON.jsonDecode(w.text);
            }
            else
                if (GData.hasNetwork())
                {
                    w = new WWW(GameConfig.dataUrl + dlcName);
                    yield return w;

                    // An error here is ignored, and loading goes on without the DLC list.
                    if (!string.IsNullOrEmpty(w.error))
                    {
                    }
                    else
                    {
                        CacheMgr.mustBeData = (Hashtable)MiniJSON.jsonDecode(w.text);
                        CacheMgr.saveToLocal(dlcName, w.text,
                                             dlcVer, "downLoadConfig", false);
                        w.Dispose();
                    }
                }
            //------------------------init celebration ------------------------------
            progressBar.Value = 1;

            string saleName = GameConfig.sale[0];
            string saleVer = GameConfig.sale[1];
            // configIsDown is set only when a sale list is really loaded, from the cache or the
            // server; a failed or skipped download leaves it unset.
            if (CacheMgr.isSaveToLocal(saleName, saleVer, false))
            {
                w = new WWW("file://" + Application.persistentDataPath + "/" + saleVer + saleName);                 
                yield return w;
                SaleInfo.saleList = (Hashtable)MiniJSON.jsonDecode(w.text);
                cacheMgr.configIsDown = true;
            }
            else
                if (GData.hasNetwork())
                {
                    w = new WWW(GameConfig.dataUrl + saleName);
                    yield return w;
                    if (!string.IsNullOrEmpty(w.error))
                    {
                    }
                    else
                    {
                        SaleInfo.saleList = (Hashtable)MiniJSON.jsonDecode(w.text);
                        cacheMgr.configIsDown = true;
                        CacheMgr.saveToLocal(saleName, w.text,
                                             saleVer, "sales", false);
                        w.Dispose();
                    }
                }
				randomFunText();
			print ("not yet startFirstDownLoad");
            // Loading has finished, so no slow-connection alert can appear until a new sequence
            // clears the flag.
            showingAlert = true;
            // Set last, so a stage that stops early with yield break leaves the whole sequence to
            // run again next time.
            initDataComplete = true;
        }
    }

    /// <summary>
    /// Lets other code check whether the loading sequence has finished at least once since the app
    /// started.
    /// </summary>
    public static bool getInitDataCom() {
        return initDataComplete;
    }
    /// <summary>
    /// Each entry of the level JSON array has "planet", "level" and "energy"; each entry is passed
    /// to MapMgr.setEnergyHash.
    /// </summary>
    private void initEnergy() {
        ArrayList jsonList=null;
        // An empty planetAInfo falls back to the bundled asset text, which is decoded as JSON with
        // no xorBytes step.
        if (LevelMgr.planetAInfo.Length > 0) {
            jsonList = (ArrayList)MiniJSON.jsonDecode(LevelMgr.planetAInfo);
        }
        else {
            jsonList = (ArrayList)MiniJSON.jsonDecode(planetAInfo.text);
        }
        // A null decode result means no energy values are set; a result that is not an array makes
        // the cast above throw.
        if (jsonList != null)
            for (int i = 0; i < jsonList.Count; i++)
            {
                Hashtable planetObj = ((Hashtable)jsonList[i]);
                MapMgr.setEnergyHash((string)planetObj["planet"], Convert.ToInt32(planetObj["level"]), Convert.ToInt32(planetObj["energy"]));
            }       
    }
    /// <summary>
    /// Builds every HeroData from the hero XML merged with saved progress, but only when
    /// UserInfo.heroDataList is still empty, so a list that is already filled is not rebuilt.
    /// </summary>
    private void initHeroData()
    {
        UnityScript.Lang.Array heroDataList = UserInfo.heroDataList;
        // The equipment package and map setup after this block run on every call, even when the
        // heroes already exist.
        if (heroDataList.length < 1)
        {
		EquipFactory.init();
        // Each hero node must carry every attribute read below; the XmlAttributeCollection indexer
        // returns null for a missing one, so .Value would throw NullReferenceException.
        XmlNodeList heroList = GData.getHeroXML();
        SkillTreePanel.skillLearnDataInit();
        for (int i = 0; i < heroList.Count; ++i)
        {
            XmlNode heroNode = heroList.Item(i);
            string type = heroNode.Attributes["type"].Value;
            string atk = heroNode.Attributes["atk"].Value;
            string def = heroNode.Attributes["def"].Value;
            string hp = heroNode.Attributes["hp"].Value;
            string mSpd = heroNode.Attributes["mspd"].Value;

            string aSpd = heroNode.Attributes["aspd"].Value;
            string range = heroNode.Attributes["range"].Value;
            string cStk = heroNode.Attributes["cstk"].Value;
            string evd = heroNode.Attributes["evd"].Value;
            string stk = heroNode.Attributes["stk"].Value;

            string nickName = heroNode.Attributes["nickName"].Value;


            string hireCoins = heroNode.Attributes["hireCoins"].Value;
            string hireCredits = heroNode.Attributes["hireCredits"].Value;
            string hpProportion = heroNode.Attributes["hpProportion"].Value;

            string atkProportion = heroNode.Attributes["atkProportion"].Value;
            string defProportion = heroNode.Attributes["defProportion"].Value;
            string descriptions = heroNode.Attributes["descriptions"].Value;
			
			// The experience table holds one parsed "num" value per exp node, in document order;
			// it is rebuilt for each hero and passed to HeroData.create.
			XmlNodeList expNodeList = GData.getExpListXML();
            UnityScript.Lang.Array expList = new UnityScript.Lang.Array();
            for (int s = 0; s < expNodeList.Count; ++s)
            {  
                    XmlNode expNode = expNodeList.Item(s);
                    string expStr = expNode.Attributes["num"].Value; 
                    int expNum = UnityBuiltins.parseInt(expStr);
                    expList.Add(expNum);
            }
            // Static stats come from the XML, while level, experience, hired, selected and teacher
            // state come from the saved data for this hero type.
            Hashtable localData = UserInfo.instance.getHeroData(type, false);
            int level = Convert.ToInt32(localData["level"]);
            int exp = Convert.ToInt32(localData["exp"]);
            bool isHired = Convert.ToBoolean(localData["isHired"]);
            bool isSelect = Convert.ToBoolean(localData["isSelect"]);
            bool hasTeacher = Convert.ToBoolean(localData["hasTeacher"]);
            HeroData hero = HeroData.create(type, 
                                            UnityBuiltins.parseInt(hp), 
                                            UnityBuiltins.parseInt(mSpd),
                                            UnityBuiltins.parseFloat(aSpd), 
                                            UnityBuiltins.parseInt(range), 
                                            UnityBuiltins.parseInt(atk), 
                                            UnityBuiltins.parseInt(def), 
                                            UnityBuiltins.parseInt(cStk), 
                                            level,
                                            exp,
                                            isHired, 
                                            UnityBuiltins.parseInt(hireCoins), 
                                            expList,
                                            UnityBuiltins.parseFloat(hpProportion), 
                                            UnityBuiltins.parseFloat(atkProportion), 
                                            UnityBuiltins.parseFloat(defProportion),
                                            descriptions);

            hero.initEquipment((string)localData["equips"]);
            hero.hireCredits = UnityBuiltins.parseInt(hireCredits);
            hero.nickName = nickName;
			hero.isSelect = isSelect;
            hero.hasTeacher = hasTeacher;

            ArrayList skList = (ArrayList)localData["skList"];
            ArrayList passiveList = (ArrayList)localData["passiveList"];
            hero.getLocalSk(skList,passiveList);

			// Runs after getLocalSk, so a hero whose saved skills were restored keeps them and
			// only a hero with no skills gets its first one.
			initSkill(hero);
			
            // Heroes are stored in the order of the XML nodes, at the same index.
            heroDataList[i] = hero;
        }
        // Skill learning data is set up before the loop and saved only after every hero has had
        // initSkill.
        SkillTreePanel.skillLearnDataSave();
        TrackDMgr.instance.userCapability();
        }
		EquipFactory.buildPackage();
        MapMgr.init();
    }
	/// <summary>
	/// Gives a hero with an empty skill list its first skill: the key is the hero type with "1"
	/// appended, and the matching SkillLib entry is marked selected with learnState 2 and its name
	/// added to the hero.
	/// </summary>
	private void initSkill(HeroData heroD){
		ArrayList skills = heroD.skillList;
            string firstSkName = null;
		// A hero that already has skills is left unchanged.
		if (skills.Count == 0) {
                // firstSkName is a string, so this is string concatenation; a type "T" gives the
                // key "T1".
                firstSkName = heroD.type + 1;
                string firstSkN = (string)SkillLib.instance.nameLib[firstSkName];
			foreach(string key in SkillLib.instance.skDList.Keys){
                    if (key == firstSkName)
                    {
					SkillTreeData data = (SkillTreeData)SkillLib.instance.skDList[key];
					data.isSelected = true;
					
					data.learnState = 2;
					heroD.skillList.Add(data.name);
					}
				}
		}
	}
    /// <summary>
    /// Reads the starting amounts of coins, credits, relive count, clear-cooldown count, fuel,
    /// boxes and box keys from GData's XML and passes them to UserInfo.
    /// </summary>
    private void initUserInfoData()
    {
        // Each loop overwrites its value, so the last node's "num" is used. Nodes with 100 and 250
        // give 250, and an empty list leaves 0.
        int coinNumData = 0;
        XmlNodeList coinNumList = GData.getCoinsXML();
        for (int i = 0; i < coinNumList.Count; ++i)
        {
            XmlNode coinNumNode = coinNumList.Item(i);
            string coinNum = coinNumNode.Attributes["num"].Value;
            coinNumData = UnityBuiltins.parseInt(coinNum);
        }

        int creditNumData = 0;
        XmlNodeList creditNumList = GData.getCreditsXML();
        for (int i = 0; i < creditNumList.Count; ++i)
        {
            XmlNode creditNumNode = creditNumList.Item(i);
            string creditNum = creditNumNode.Attributes["num"].Value;
            creditNumData = UnityBuiltins.parseInt(creditNum);
        }

        int reliveCountData = 0;
       
        XmlNodeList reliveCountList = GData.getReliveCountXML();
        for (int i = 0; i < reliveCountList.Count; ++i)
        {
            XmlNode reliveCountNode = reliveCountList.Item(i);
            string reliveCount = reliveCountNode.Attributes["num"].Value;
            reliveCountData = UnityBuiltins.parseInt(reliveCount);
        }

        int clearCDCountData = 0;

        XmlNodeList clearCDCountList = GData.getClearCDCountXML();
        for (int i = 0; i < clearCDCountList.Count; ++i)
        {
            XmlNode clearCDCountNode = clearCDCountList.Item(i);
            string clearCDCount = clearCDCountNode.Attributes["num"].Value;
            clearCDCountData = UnityBuiltins.parseInt(clearCDCount);
        }


        int fuelNumData = 0;
        XmlNodeList fuelNumList = GData.getFuelXML();
        for (int i = 0; i < fuelNumList.Count; ++i)
        {
            XmlNode fuelNumNode = fuelNumList.Item(i);
            string fuelNum = fuelNumNode.Attributes["num"].Value;
            fuelNumData = UnityBuiltins.parseInt(fuelNum);
        }

        int boxCountData = 0;
        XmlNodeList boxCountList = GData.getBoxCountXML();
        for (int i = 0; i < boxCountList.Count; ++i)
        {
            XmlNode boxCountNode = boxCountList.Item(i);
            string boxCount = boxCountNode.Attributes["num"].Value;
            boxCountData = UnityBuiltins.parseInt(boxCount);
        }

        int boxKeyData = 0;
        XmlNodeList boxKeyList = GData.getBoxKeyXML();
        for (int i = 0; i < boxKeyList.Count; ++i)
        {
            XmlNode boxKeyNode = boxKeyList.Item(i);
            string boxKey = boxKeyNode.Attributes["num"].Value;
            boxKeyData = UnityBuiltins.parseInt(boxKey);
        }
        // The call takes its arguments in a different order from the reads above: coins, credits,
        // fuel, relive, clear-cooldown, box count, box keys.
        UserInfo.instance.getLocalUserData(coinNumData,creditNumData, fuelNumData,
                                                        reliveCountData, clearCDCountData, boxCountData,
                                                        boxKeyData);
        // The raid and difficulty modifiers are set only after the user data is in place.
        GData.setRaidModifier();
        GData.setDifModifier();
    }

    // Update is called once per frame
    public void Update()
    {
        // Waits for CacheMgr to report that loading is done, then puts the screen sleep setting
        // back and picks the next scene.
        if (CacheMgr.getIsLoaded()) {

            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            string gotoSceneStr = null;
            // A new user goes to the tutorial once; the flag is cleared so the next check picks
            // the main menu.
            if (InitHomeScreen.isNewUser) {
                TutorialUI.instance.useUITtrl();
                InitHomeScreen.isNewUser = false;
                gotoSceneStr = GotoProxy.TUTORIAL;
            }
            else {
                gotoSceneStr = GotoProxy.MAIN_MENU;
            }

            // A pending raid or DLC battle goes straight to the battle scene instead of the chosen
            // menu, and the DLC flag is cleared on the way.
            if (!GData.isRaidBattle && !GData.isGotoBattleDLC) {
                GotoProxy.gotoScene(gotoSceneStr);
            }
            else {
                GData.isGotoBattleDLC = false;
                GotoProxy.gotoScene(GotoProxy.BATTLESCENE);
            }
        }
        // Runs every frame, but only shows an alert while Start has showingAlert cleared.
        detectSlowConnection();
    }
}
