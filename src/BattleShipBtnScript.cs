/*
 * Runs the planet-selection map: four planet buttons bob up and down without end, and a tap on one
 * moves the camera toward it and then opens a level panel with the planet's name and team and
 * friend buttons. A second tap on the same planet, or the back action, returns the camera to its
 * default spot and brings the title back. Camera moves are iTween tweens whose oncomplete
 * callbacks (zoomInComplete, zoomOutComplete) clear the zooming flag, so presses made during a
 * tween are ignored. Awake must fill the button and position tables before Start or an alert
 * handler calls buttonPressed. Start also shows unlock alerts whose handlers act like tapping a
 * planet.
 */
using System;
using System.Collections;
using Boo;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BattleShipBtnScript : MonoBehaviour
{
    public GameObject mainCamera;

    public difficultyButtonMethods difficultyButtonManager;

    public GameObject mainTitle;
    public GameObject selectLvPanel;
    public SpriteText PlanetNameTxt;

    public GameObject buttonA;
    public GameObject buttonB;
    public GameObject buttonC;
    public GameObject buttonD;

    public GameObject myTeamObj;
    public GameObject friendObj;

    /// <summary>
    /// Picks which side of the screen showPlanetDetails uses for the team and friend objects: false
    /// for FIRE and ICE (buttons A and D), true for ASTEROID and TECH.
    /// </summary>
    private bool isLeft;
    /// <summary>
    /// Filled in Awake in the order A, D, B, C; index i here matches row i of buttonPostion.
    /// </summary>
    private GameObject[] buttonArray;
    /// <summary>
    /// Rows of [camera height, offset direction], one per entry of buttonArray; the values match
    /// the literals passed to scaleToButton by the buttonXPressed methods.
    /// </summary>
    private UnityScript.Lang.Array buttonPostion;

    /// <summary>
    /// Start reads this flag. When it is set and no ending is pending, Start focuses the camera on
    /// GData.currentPlanet again and then clears the flag.
    /// </summary>
    [NonSerialized]
    public static bool isBack;

    /// <summary>
    /// The button the camera is focused on, or null at the default view; pressing the same button
    /// again zooms out instead of in.
    /// </summary>
    private GameObject zoomed;
    /// <summary>
    /// True while a camera tween from scaleToButton runs; cleared only by the tween's oncomplete
    /// callback.
    /// </summary>
    private bool zooming;
    private Vector3 defaultPos;
    private Vector3 popupPos;
    /// <summary>
    /// True once the level panel is open; gotoToMainMenu uses it to choose between zooming out and
    /// leaving the scene.
    /// </summary>
    private bool isSelectLvState;
    /// <summary>
    /// The -1 or 1 direction of the last zoom-in; showPlanetDetails uses it to place the level
    /// panel on the matching side.
    /// </summary>
    private int offsetDir;
    /// <summary>
    /// Maps a GData planet key to the name shown in PlanetNameTxt; filled in Awake.
    /// </summary>
    private Hashtable planeNameHash;
    private ArrayList viewPositionIpad;
    private ArrayList viewPositionIphone;
    /// <summary>
    /// Index in buttonArray of the button that buttonPressed last matched.
    /// </summary>
    private int buttonNum;

    public BattleShipBtnScript()
    {
        planeNameHash = new Hashtable();
        viewPositionIpad = new ArrayList(new Vector3[] { new Vector3(-495f, -2f, 1157f), new Vector3(-245f, 4f, 1720.626f), new Vector3(880f, 4f, 2035.5f), new Vector3(470.7781f, 4f, 1242.132f) });
        viewPositionIphone = new ArrayList(new Vector3[] { new Vector3(-495f, -1.349487f, 1157f), new Vector3(-245f, 4f, 1720.626f), new Vector3(880f, 4f, 2035.5f), new Vector3(470.7781f, 4f, 1242.132f) });
    }

    /// <summary>
    /// Sets up the map view, then restores a previous focus, shows any pending unlock alert and
    /// handles the difficulty unlock after the final level. Awake has already run, so buttonPressed
    /// can use the button tables.
    /// </summary>
    public virtual void Start()
    {
        this.myTeamObj.SetActiveRecursively(false);
        this.friendObj.SetActiveRecursively(false);
        this.defaultPos = new Vector3(0f, 0f, 920f);
        this.PlanetNameTxt.Text = string.Empty;
        this.selectLvPanel.SetActiveRecursively(false);
        // Starts the endless bobbing tweens; each planet then keeps calling moveSinglePlanet from
        // its own oncomplete.
        this.movePlanets();
        if (isBack && !GData.isEnding)
        {
            // A null or empty currentPlanet matches no button in buttonPressed, so the restore is
            // skipped.
            if ((GData.currentPlanet != null) && (GData.currentPlanet != string.Empty))
            {
                this.buttonPressed();
            }
            // isBack is cleared only inside this branch, so while isEnding is set it stays true
            // for a later Start.
            isBack = false;
        }
        this.createPlaneView();
        CacheMgr.instance.saveVideoToLocal();
        if (TutorialUI.instance.isInHireTutorial())
        {
            GameObject buttonPanel = GameObject.Find("buttonPanle");
            buttonPanel.SetActiveRecursively(false);
        }
        // Only the end of level 13 on ASTEROID with isEnding set leads here; isEnding is cleared
        // whether or not the difficulty check passes.
        if (((GData.currentLevel == 13) && (GData.currentPlanet == GData.ASTEROID)) && (GData.isEnding == true))
        {
            GData.isEnding = false;
            if (GData.difLevel == difficultyManager.maxDifficulty)
            {
                // showUnlockMsg runs before unlockNextDifficulty, so it picks its alert from
                // maxDifficulty as it stands before the unlock call.
                this.showUnlockMsg();
                difficultyManager.unlockNextDifficulty();
                this.difficultyButtonManager.showDifficultyObjects(true);
                this.difficultyButtonManager.setCurrentDifficultyText();
                this.difficultyButtonManager.hideDifficultySelections();
            }
        }
    }

    /// <summary>
    /// Shows no alert when maxDifficulty is 3. A value of 1 gives the MODE_NOVE alert and any other
    /// value the MODE_SUPER alert; for example, maxDifficulty 2 gives MODE_SUPER. Both alerts go
    /// through getNextHandler, which sends them to selectFirePlanet.
    /// </summary>
    private void showUnlockMsg()
    {
        PlaneAlert alert = null;
        if (3 != difficultyManager.maxDifficulty)
        {
            if (difficultyManager.maxDifficulty == 1)
            {
                alert = PlaneAlertManager.getInstance().createAlert(PlaneAlert.MODE_NOVE, getNextHandler(PlaneAlert.MODE_NOVE));
            }
            else
            {
                alert = PlaneAlertManager.getInstance().createAlert(PlaneAlert.MODE_SUPER, getNextHandler(PlaneAlert.MODE_SUPER));
            }
            GameObject gameObject = GameObject.Find("Main Camera");
            // With a camera found, the alert is parented to it, so its local position (0, -25,
            // 228) and scale 0.35 stay fixed in view while the camera tweens.
            if (gameObject)
            {
                alert.gameObject.transform.parent = gameObject.transform;
                alert.gameObject.transform.localPosition = new Vector3(0f, -25f, 228f);
                alert.gameObject.transform.localScale = new Vector3(0.35f, 0.35f, 1f);
            }
        }
    }

    /// <summary>
    /// Maps an alert mode to a callback that acts like tapping the matching planet button.
    /// MODE_NOVE and MODE_SUPER both go to the FIRE planet, and any other mode returns null.
    /// </summary>
    public virtual CompilerGenerated.HandlerCallable getNextHandler(int mode)
    {
        if (mode == PlaneAlert.MODE_ICE)
        {
            return new CompilerGenerated.HandlerCallable(this.selectIcePlanet);
        }
        if (mode == PlaneAlert.MODE_TECH)
        {
            return new CompilerGenerated.HandlerCallable(this.selectTechPlanet);
        }
        if (mode == PlaneAlert.MODE_ASTEROID)
        {
            return new CompilerGenerated.HandlerCallable(this.selectAsteroidPlanet);
        }
        if ((mode == PlaneAlert.MODE_NOVE) || (mode == PlaneAlert.MODE_SUPER))
        {
            return new CompilerGenerated.HandlerCallable(this.selectFirePlanet);
        }
        return null;
    }

    private void createPlaneView()
    {
        // planeLock is a one-shot flag: the alert for the planet named by unlockedPlanet is shown once
        // and the flag is cleared.
        if (MapMgr.planeLock)
        {
            int mode = 0;
            PlaneAlert alert = null;
            string unlockedPlanet = MapMgr.unlockedPlanet;
            // A planet other than ICE, ASTEROID or TECH leaves mode at 0, and that 0 is passed on
            // as is to createAlert and getNextHandler.
            if (unlockedPlanet == GData.ICE)
            {
                mode = PlaneAlert.MODE_ICE;
            }
            else if (unlockedPlanet == GData.ASTEROID)
            {
                mode = PlaneAlert.MODE_ASTEROID;
            }
            else if (unlockedPlanet == GData.TECH)
            {
                mode = PlaneAlert.MODE_TECH;
            }
            alert = PlaneAlertManager.getInstance().createAlert(mode, this.getNextHandler(mode));
            GameObject gameObject = GameObject.Find("Main Camera");
            if (gameObject)
            {
                alert.gameObject.transform.parent = gameObject.transform;
                alert.gameObject.transform.localPosition = new Vector3(0f, -25f, 228f);
                alert.gameObject.transform.localScale = new Vector3(0.35f, 0.35f, 1f);
            }
            MapMgr.planeLock = false;
        }
    }

    /// <summary>
    /// Instantiates the widgets/PlaneView prefab from Resources and returns its PlaneView
    /// component.
    /// </summary>
    private static PlaneView createAlertView()
    {
        GameObject gameObject = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("widgets/PlaneView"));
        return (PlaneView) gameObject.GetComponent("PlaneView");
    }

    /// <summary>
    /// table holds [planet, offset] because iTween hands oncompleteparams back as a single object.
    /// Each call tweens the planet offset units along y over 2 s and then calls itself with
    /// -offset, so the planet swings back and forth. For example, with offset 20 the planet goes up
    /// 20, down 20, up 20, and so on.
    /// </summary>
    public virtual void moveSinglePlanet(object[] table)
    {
        object target = table[0];
        if (!(target is GameObject))
        {
            target = RuntimeServices.Coerce(target, typeof(GameObject));
        }
        GameObject planet = (GameObject) target;
        // The coerce and unbox calls convert the untyped array entries to GameObject and int.
        int offset = RuntimeServices.UnboxInt32(table[1]);
        Vector3 position = planet.transform.position;
        position.y += offset;
        iTween.MoveTo(planet, iTween.Hash(new object[] { "position", position, "easetype", "easeInOutQuad", "oncomplete", "moveSinglePlanet", "oncompletetarget", base.gameObject, "oncompleteparams", new object[] { planet, -offset }, "time", 2f }));
    }

    public virtual void movePlanets()
    {
        // The amplitudes differ (20, 15) and the signs alternate, so neighbouring planets start
        // moving in opposite directions.
        this.moveSinglePlanet(new object[] { this.buttonA, 20 });
        this.moveSinglePlanet(new object[] { this.buttonB, -15 });
        this.moveSinglePlanet(new object[] { this.buttonC, 15 });
        this.moveSinglePlanet(new object[] { this.buttonD, -20 });
    }

    /// <summary>
    /// Pulls the point back along z by height * scale and keeps x and y. For example, center z 1500
    /// with height 354 and scale 1.2 gives z = 1500 - 424.8 = 1075.2.
    /// </summary>
    public virtual Vector3 cameraFocusPosition_height(Vector3 center, float height, float scale)
    {
        float num = 1f * height;
        float z = center.z - (num * scale);
        return new Vector3(center.x, center.y, z);
    }

    public virtual Vector3 cameraFocusPosition_width(Vector3 center, float width, float scale)
    {
        // width is multiplied by 0, so height is 0 and the center comes back unchanged for any
        // width.
        float height = 0f * width;
        return this.cameraFocusPosition_height(center, height, scale);
    }

    /// <summary>
    /// Runs from zoomInComplete once the camera has arrived. It picks x offsets by device (phone or
    /// not) and by isLeft, places the team and friend objects and one child of each, then opens the
    /// level panel for GData.currentPlanet.
    /// </summary>
    public virtual void showPlanetDetails()
    {
        Transform teamChild = null;
        Transform friendChild = null;
        float teamX;
        float teamChildX;
        float friendX;
        float friendChildX;
        if (GData.isPhone)
        {
            if (this.isLeft)
            {
                teamX = 114.0722f;
                teamChildX = -26f;
                friendX = 190.3649f;
                friendChildX = -29.35431f;
            }
            else
            {
                teamX = -212.8804f;
                teamChildX = -8.773926f;
                friendX = -133.4647f;
                friendChildX = -10.74127f;
            }
        }
        else if (this.isLeft)
        {
            teamX = 91.85606f;
            teamChildX = -26f;
            friendX = 170.8758f;
            friendChildX = -29.35431f;
        }
        else
        {
            teamX = -197.5535f;
            teamChildX = -8.773926f;
            friendX = -118.2361f;
            friendChildX = -10.74127f;
        }

        Vector3 position = this.myTeamObj.transform.localPosition;
        position.x = teamX;
        position.y = -153.2387f;
        this.myTeamObj.transform.localPosition = position;
        // The loop leaves teamChild at the last child of myTeamObj; only that child is moved. The
        // friend loop below does the same.
        foreach (Transform item in this.myTeamObj.transform)
        {
            teamChild = item;
        }
        position = teamChild.localPosition;
        position.x = teamChildX;
        position.y = 16.22714f;
        teamChild.localPosition = position;

        position = this.friendObj.transform.localPosition;
        position.x = friendX;
        position.y = -153.2387f;
        this.friendObj.transform.localPosition = position;
        foreach (Transform item in this.friendObj.transform)
        {
            friendChild = item;
        }
        position = friendChild.localPosition;
        position.x = friendChildX;
        position.y = 16.22714f;
        friendChild.localPosition = position;

        // The team button is shown only if its parent object is active.
        this.myTeamObj.SetActiveRecursively(this.myTeamObj.transform.parent.gameObject.active);
        // The friend button is shown only for a non-guest login with a network connection;
        // otherwise it keeps its current state.
        if (!GData.loggedInAsGuest && GData.hasNetwork())
        {
            this.friendObj.SetActiveRecursively(true);
        }
        this.isSelectLvState = true;
        this.selectLvPanel.SetActiveRecursively(true);
        // initCheckpoint runs before the panel text is set, each time the panel opens for the
        // current planet.
        MapMgr.initCheckpoint();
        object planetName = this.planeNameHash[GData.currentPlanet];
        if (!(planetName is string))
        {
            planetName = RuntimeServices.Coerce(planetName, typeof(string));
        }
        this.PlanetNameTxt.Text = (string) planetName;

        float panelX;
        // offsetDir -1 (planets A and D) puts the panel further left, at x -183 on phone or -170
        // otherwise; 1 puts it at -54 or -70.
        if (this.offsetDir == -1)
        {
            panelX = GData.isPhone ? -183f : -170f;
        }
        else
        {
            panelX = GData.isPhone ? -54f : -70f;
        }
        position = this.selectLvPanel.transform.localPosition;
        position.x = panelX;
        this.selectLvPanel.transform.localPosition = position;
    }

    /// <summary>
    /// Only brings the difficulty objects back; callers hide the panel and the team and friend
    /// objects themselves.
    /// </summary>
    public virtual void hidePlanetDetails()
    {
        this.difficultyButtonManager.showDifficultyObjects(true);
    }

    /// <summary>
    /// iTween oncomplete target of the zoom-in tween: clearing zooming lets the next press through.
    /// </summary>
    public virtual void zoomInComplete()
    {
        this.zooming = false;
        this.showPlanetDetails();
    }

    /// <summary>
    /// iTween oncomplete target of moveCameraToDefault; the title comes back only after the camera
    /// has arrived.
    /// </summary>
    public virtual void zoomOutComplete()
    {
        this.zooming = false;
        this.mainTitle.SetActiveRecursively(true);
    }

    /// <summary>
    /// zoomed is cleared at once rather than on completion, so the next press on any button zooms
    /// in.
    /// </summary>
    public virtual void moveCameraToDefault()
    {
        this.hidePlanetDetails();
        iTween.MoveTo(this.mainCamera, iTween.Hash(new object[] { "position", this.defaultPos, "easetype", "spring", "oncomplete", "zoomOutComplete", "oncompletetarget", base.gameObject, "time", 0.5f }));
        this.zoomed = null;
    }

    /// <summary>
    /// Ignores the call while a tween runs. Otherwise it sets zooming and either zooms in on a new
    /// button or zooms out when button is the one already focused. Both branches start a tween
    /// whose oncomplete clears zooming.
    /// </summary>
    private void scaleToButton(GameObject button, float buttonHeight, int offsetDirection)
    {
        if (!this.zooming)
        {
            this.zooming = true;
            if ((this.zoomed == null) || !this.zoomed.Equals(button))
            {
                this.offsetDir = offsetDirection;
                // The target is pulled back by height * 1.2, shifted 200 * direction on x and set
                // to y 0. For example, a button at (100, 30, 1500) with height 354 and direction
                // -1 gives (-100, 0, 1075.2).
                Vector3 vector = this.cameraFocusPosition_height(button.transform.position, buttonHeight, 1.2f);
                vector.x += offsetDirection * 200;
                vector.y = 0f;
                iTween.MoveTo(this.mainCamera, iTween.Hash(new object[] { "position", vector, "easetype", "spring", "oncomplete", "zoomInComplete", "oncompletetarget", base.gameObject, "time", 0.5f }));
                this.zoomed = button;
                this.difficultyButtonManager.showDifficultyObjects(false);
            }
            else
            {
                this.moveCameraToDefault();
                this.myTeamObj.SetActiveRecursively(false);
                this.friendObj.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Focuses the button whose PlanetIcon.type equals GData.currentPlanet, with no tap involved;
    /// Start and lockNextLevel call it. Unlike the buttonXPressed methods, it does not check
    /// getMapIsLock and does not change currentPlanet.
    /// </summary>
    public virtual void buttonPressed()
    {
        if ((GData.currentPlanet == GData.FIRE) || (GData.currentPlanet == GData.ICE))
        {
            this.isLeft = false;
        }
        else
        {
            this.isLeft = true;
        }
        GameObject button = null;
        UnityScript.Lang.Array item = null;
        // The search stops at the first match; button and item stay null when no icon type
        // matches.
        for (int i = 0; i < this.buttonArray.Length; i++)
        {
            GameObject planetButton = this.buttonArray[i];
            PlanetIcon icon = (PlanetIcon) planetButton.GetComponent("PlanetIcon");
            if (icon.type == GData.currentPlanet)
            {
                this.buttonNum = i;
                button = planetButton;
                object position = this.buttonPostion[i];
                if (!(position is UnityScript.Lang.Array))
                {
                    position = RuntimeServices.Coerce(position, typeof(UnityScript.Lang.Array));
                }
                item = (UnityScript.Lang.Array) position;
                break;
            }
        }
        // Row values become numbers by appending an empty string and parsing; for example, 387
        // becomes "387" and then 387, and -1 becomes "-1" and then -1.
        this.scaleToButton(button, UnityBuiltins.parseFloat(RuntimeServices.op_Addition(item[0], string.Empty)), UnityBuiltins.parseInt(RuntimeServices.op_Addition(item[1], string.Empty)));
        // A visible title means the default view: hide the title. Otherwise a panel is open from
        // an earlier focus, so close it and clear the name.
        if (this.mainTitle.active)
        {
            this.mainTitle.SetActiveRecursively(false);
        }
        else
        {
            this.selectLvPanel.SetActiveRecursively(false);
            this.PlanetNameTxt.Text = string.Empty;
            this.isSelectLvState = false;
        }
    }

    /// <summary>
    /// Nothing happens unless getMapIsLock returns true. The height 354 and direction -1 match row
    /// 0 of buttonPostion. currentPlanet is set after scaleToButton, which is in time because
    /// showPlanetDetails reads it only from zoomInComplete, after the 0.5 s tween.
    /// </summary>
    public virtual void buttonAPressed()
    {
        this.isLeft = false;
        PlanetIcon component = (PlanetIcon) this.buttonA.GetComponent("PlanetIcon");
        if (component.getMapIsLock())
        {
            this.scaleToButton(this.buttonA, 354f, -1);
            if (this.mainTitle.active)
            {
                this.mainTitle.SetActiveRecursively(false);
            }
            else
            {
                this.selectLvPanel.SetActiveRecursively(false);
                this.PlanetNameTxt.Text = string.Empty;
                this.isSelectLvState = false;
            }
            GData.currentPlanet = GData.FIRE;
            if (TutorialUI.instance.isInHireTutorial())
            {
                // While the hire tutorial is active, schedules fightTutorailHandler to run 0.5 s
                // later.
                base.Invoke("fightTutorailHandler", 0.5f);
            }
        }
    }

    public virtual void fightTutorailHandler()
    {
    }

    /// <summary>
    /// Same flow as buttonAPressed for ASTEROID, with height 503 and direction 1 (row 2 of
    /// buttonPostion).
    /// </summary>
    public virtual void buttonBPressed()
    {
        this.isLeft = true;
        PlanetIcon component = (PlanetIcon) this.buttonB.GetComponent("PlanetIcon");
        if (component.getMapIsLock())
        {
            this.scaleToButton(this.buttonB, 503f, 1);
            if (this.mainTitle.active)
            {
                this.mainTitle.SetActiveRecursively(false);
            }
            else
            {
                this.selectLvPanel.SetActiveRecursively(false);
                this.PlanetNameTxt.Text = string.Empty;
                this.isSelectLvState = false;
            }
            GData.currentPlanet = GData.ASTEROID;
        }
    }

    /// <summary>
    /// Same flow as buttonAPressed for TECH, with height 465 and direction 1 (row 3 of
    /// buttonPostion).
    /// </summary>
    public virtual void buttonCPressed()
    {
        this.isLeft = true;
        PlanetIcon component = (PlanetIcon) this.buttonC.GetComponent("PlanetIcon");
        if (component.getMapIsLock())
        {
            this.scaleToButton(this.buttonC, 465f, 1);
            if (this.mainTitle.active)
            {
                this.mainTitle.SetActiveRecursively(false);
            }
            else
            {
                this.selectLvPanel.SetActiveRecursively(false);
                this.PlanetNameTxt.Text = string.Empty;
                this.isSelectLvState = false;
            }
            GData.currentPlanet = GData.TECH;
        }
    }

    /// <summary>
    /// Same flow as buttonAPressed for ICE, with height 387 and direction -1 (row 1 of
    /// buttonPostion).
    /// </summary>
    public virtual void buttonDPressed()
    {
        this.isLeft = false;
        PlanetIcon component = (PlanetIcon) this.buttonD.GetComponent("PlanetIcon");
        if (component.getMapIsLock())
        {
            this.scaleToButton(this.buttonD, 387f, -1);
            if (this.mainTitle.active)
            {
                this.mainTitle.SetActiveRecursively(false);
            }
            else
            {
                this.selectLvPanel.SetActiveRecursively(false);
                this.PlanetNameTxt.Text = string.Empty;
                this.isSelectLvState = false;
            }
            GData.currentPlanet = GData.ICE;
        }
    }

    /// <summary>
    /// Listener for MsgCenter.PLANE_STATUS_UPDATE, added in Awake. msg is not read; each of the
    /// four icons refreshes its lock state.
    /// </summary>
    public virtual void buttonUpdate(Message msg)
    {
        PlanetIcon icon = (PlanetIcon) this.buttonD.GetComponent("PlanetIcon");
        icon.updateMapIsLock();
        icon = (PlanetIcon) this.buttonA.GetComponent("PlanetIcon");
        icon.updateMapIsLock();
        icon = (PlanetIcon) this.buttonB.GetComponent("PlanetIcon");
        icon.updateMapIsLock();
        icon = (PlanetIcon) this.buttonC.GetComponent("PlanetIcon");
        icon.updateMapIsLock();
    }

    /// <summary>
    /// Back action: with the level panel open it zooms out and hides the panel, team and friend
    /// objects; otherwise it leaves the scene through NavMenu.
    /// </summary>
    public virtual void gotoToMainMenu()
    {
        if (this.isSelectLvState)
        {
            this.moveCameraToDefault();
            this.selectLvPanel.SetActiveRecursively(false);
            this.PlanetNameTxt.Text = string.Empty;
            this.isSelectLvState = false;
            this.myTeamObj.SetActiveRecursively(false);
            this.friendObj.SetActiveRecursively(false);
        }
        else
        {
            NavMenu.backNavigatingSence();
        }
    }

    public virtual void Awake()
    {
        // The order A, D, B, C must stay in step with the rows of buttonPostion below, because
        // buttonPressed reads both by the same index.
        this.buttonArray = new GameObject[] { this.buttonA, this.buttonD, this.buttonB, this.buttonC };
        this.buttonPostion = (UnityScript.Lang.Array) new float[][] { new float[] { 354f, -1f }, new float[] { 387f, -1f }, new float[] { 503f, 1f }, new float[] { 465f, 1f } };
        this.planeNameHash[GData.FIRE] = "Hades Prime";
        this.planeNameHash[GData.ICE] = "Horgoth";
        this.planeNameHash[GData.ASTEROID] = "Persephia III";
        this.planeNameHash[GData.TECH] = "New Cefalon";
        MsgCenter.instance.addListener(MsgCenter.PLANE_STATUS_UPDATE, new CompilerGenerated.MessageCallable(this.buttonUpdate));
    }

    public virtual void OnDestroy()
    {
        // Pairs with the addListener call in Awake, using the same message id and method.
        MsgCenter.instance.removeListener(MsgCenter.PLANE_STATUS_UPDATE, new CompilerGenerated.MessageCallable(this.buttonUpdate));
    }

    /// <summary>
    /// Records MAP as the previous scene, loads the friend list, pushes it on the navigation stack
    /// and fades it in.
    /// </summary>
    public virtual void friends()
    {
        GData.prevSceneName = GotoProxy.MAP;
        CacheMgr.loadScene(GotoProxy.FRIEND_LIST);
        NavMenu.SenceStack(GotoProxy.FRIEND_LIST);
        GotoProxy.fadeInScene(GotoProxy.FRIEND_LIST);
    }

    /// <summary>
    /// Same as friends for the armory scene, but without the CacheMgr.loadScene call.
    /// </summary>
    public virtual void myTeam()
    {
        GData.prevSceneName = GotoProxy.MAP;
        NavMenu.SenceStack(GotoProxy.COMBINED_ARMORY);
        GotoProxy.fadeInScene(GotoProxy.COMBINED_ARMORY);
    }

    public virtual void addCoins()
    {
        // 0x3e8 is 1000; addCredits and addExp use the same amount.
        UserInfo.instance.addCoins(0x3e8);
    }

    public virtual void addCredits()
    {
        UserInfo.instance.addCredits(0x3e8);
    }

    public virtual void testConsumFuel()
    {
        UserInfo.instance.consumeFuel(1);
    }

    public virtual void addExp()
    {
        // Only hired heroes get the 1000 experience.
        for (int i = 0; i < UserInfo.heroDataList.length; i++)
        {
            object entry = UserInfo.heroDataList[i];
            if (!(entry is HeroData))
            {
                entry = RuntimeServices.Coerce(entry, typeof(HeroData));
            }
            HeroData data = (HeroData) entry;
            float exp;
            if (data.isHired)
            {
                exp = 0x3e8;
                data.addExp((int) exp);
            }
        }
    }

    /// <summary>
    /// Works through the checkpoint list of the current planet and skips index 7. The first
    /// checkpoint for which getIsLock or getIsClear is false gets setIsLock(true), and currentLevel
    /// becomes its index plus one. For example, if indices 0 to 2 report both as true and index 3
    /// does not, index 3 is changed and currentLevel becomes 4. The break means at most one
    /// checkpoint changes per call.
    /// </summary>
    public virtual void lockNextLevel()
    {
        object levels = MapMgr.mapManager[GData.currentPlanet];
        if (!(levels is ArrayList))
        {
            levels = RuntimeServices.Coerce(levels, typeof(ArrayList));
        }
        ArrayList list = (ArrayList) levels;
        for (int i = 0; i < list.Count; i++)
        {
            if (i != 7)
            {
                object entry = list[i];
                if (!(entry is Checkpoint))
                {
                    entry = RuntimeServices.Coerce(entry, typeof(Checkpoint));
                }
                Checkpoint checkpoint = (Checkpoint) entry;
                if (!checkpoint.getIsLock() || !checkpoint.getIsClear())
                {
                    checkpoint.setIsLock(true);
                    GData.currentLevel = i + 1;
                    MapMgr.checkUnlockLevel();
                    MapMgr.initCheckpoint();
                    for (int j = 0; j < this.buttonArray.Length; j++)
                    {
                        GameObject planetButton = this.buttonArray[j];
                        PlanetIcon icon = (PlanetIcon) planetButton.GetComponent("PlanetIcon");
                        // Any planet newly named by MapMgr.unlockedPlanet has its gray shading removed,
                        // is marked selectable and is zoomed to.
                        if (icon.type == MapMgr.unlockedPlanet)
                        {
                            planetButton.renderer.material.SetFloat("_GrayFactor", 0f);
                            icon.setMapIsLock(true);
                            this.buttonPressed();
                        }
                    }
                    // createPlaneView shows an alert only if MapMgr.planeLock is set at this
                    // point, and it clears the flag afterwards.
                    this.createPlaneView();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Alert callbacks from getNextHandler; each acts like tapping the matching planet button,
    /// including the getMapIsLock check.
    /// </summary>
    internal void selectIcePlanet()
    {
        this.buttonDPressed();
    }

    internal void selectTechPlanet()
    {
        this.buttonCPressed();
    }

    internal void selectAsteroidPlanet()
    {
        this.buttonBPressed();
    }

    internal void selectFirePlanet()
    {
        this.buttonAPressed();
    }
}
