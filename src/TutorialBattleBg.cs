/*
 * Runs a scripted tutorial battle on top of BattleBg. It walks the player through moving two
 * heroes to markers, attacking one enemy, healing, fighting a second enemy, casting a skill and
 * walking off screen. The current stage is the static string taskState, and Update polls hero and
 * enemy states every frame to decide when a stage is complete. Between stages, showText pages
 * through a dialogue table from Tutorial.descriptionHash held in tempHash, and after the last line
 * it picks the next stage by which table was active. The static isShowDetails flag switches Update
 * between text mode, where a tap advances the dialogue, and play mode, where touches reach the
 * normal battle handlers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class TutorialBattleBg : BattleBg
{
    /// <summary>
    /// Prefab instantiated for both enemy types; enemyTable maps each type key to it.
    /// </summary>
    public GameObject enemyTrooperA;
    /// <summary>
    /// Filled with the current dialogue line by showText.
    /// </summary>
    public SpriteText details;
    //其它特效 (其它提示物件)
    public GameObject guideObj,guideObj_2;
    /// <summary>
    /// Prefab for the destination markers created by showOneDestination and showTwoDestination.
    /// </summary>
    public GameObject targetCircelPrb;
    public GameObject teachInfoBottom;
    /// <summary>
    /// Its material receives the speaker icon chosen for each dialogue line.
    /// </summary>
    public GameObject heroIconObj;

    /// <summary>
    /// Its ItemIconsCCD and ItemIconsRL children are switched off in Awake, and useSkillShock moves
    /// it onto the object layer.
    /// </summary>
    public GameObject hud;


    /// <summary>
    /// Cleared once both heroes have left the screen; while false, Update skips all tutorial logic
    /// and only applies the healer HP safety block.
    /// </summary>
    [System.NonSerializedAttribute()]
    public static bool isMainTutorial = false;
    [System.NonSerializedAttribute()]
    public static bool isShowDetails = false;//为 true 时，锁定游戏都操作，只能接收左右下角触控以及点击提示框。
    /// <summary>
    /// Set in Awake and read through getIsTutorial; cleared when the tutorial finishes and in
    /// OnDestroy.
    /// </summary>
    [System.NonSerializedAttribute()]
    private static bool isTutorial = false;
    /// <summary>
    /// Raised by useSkillShock when the skill hint starts.
    /// </summary>
    [System.NonSerializedAttribute()]
    public static bool isClickHub = false;
    /// <summary>
    /// Raised in Start and dropped when the heal lesson begins.
    /// </summary>
    [System.NonSerializedAttribute()]
    public static bool isHideHpBar = false;
    /// <summary>
    /// Raised for the heal and skill lessons and dropped again by attackEnemyB.
    /// </summary>
    [System.NonSerializedAttribute()]
    public static bool isShowHealMenu = false;

    /// <summary>
    /// Filled from Tutorial.heroHash in initHero; the priest is paired with targetA and the healer
    /// with targetB.
    /// </summary>
    private Hero tHealer;
    private Hero tPriest;

    /// <summary>
    /// Marker positions on the object layer, 40 further in z; showOneDestination reads entry 0 and
    /// showTwoDestination reads entries 1 and 2.
    /// </summary>
    private UnityScript.Lang.Array destination = new UnityScript.Lang.Array(new Vector3(260,125,GData.objLayer+40),new Vector3(317,6,GData.objLayer+40),new Vector3(-53,10,GData.objLayer+40),new Vector3(80,230,GData.objLayer+40),new Vector3(-300,10,GData.objLayer+40));

    /// <summary>
    /// Position of the marker just reached, set by isReachDestination; destroyObj compares it with
    /// each marker to know which one to remove.
    /// </summary>
    private Vector3 tempDestination;

    /// <summary>
    /// Marker for the priest and marker for the healer; destroyObj treats both being null as the
    /// end of the move lesson.
    /// </summary>
    private GameObject targetA,targetB;
    /// <summary>
    /// True while the text panel is open, so a tap in text mode calls showText; it also keeps the
    /// main-tutorial arrival check in Update from restarting the text.
    /// </summary>
    private bool isNeedHideTeachInfo = false;

    // Enemy Ai
    private Enemy enemyA,enemyB; //Enemy实体
    /// <summary>
    /// Maps enemy type keys to prefabs; it is filled in initEnemy before createEnemyByType reads
    /// it.
    /// </summary>
    private Hashtable enemyTable;

    /// <summary>
    /// Captured in initHero before the priest is damaged, so the HEAL stage can end when the priest
    /// is back at exactly this value, and the ATTACK_ENEMY_B stage can measure how much the healer
    /// has lost.
    /// </summary>
    private int priestMaxHp,healerMaxHp;//加血阶段使用，防止加血超量

    /// <summary>
    /// Position of the next line to show in the active table; reset to 0 when a table finishes.
    /// </summary>
    private int index = 0;

    /// <summary>
    /// Active dialogue table, whose entries are per-line Hashtables looked up by line index; null
    /// when no dialogue is running.
    /// </summary>
    private Hashtable tempHash;

    /// <summary>
    /// Counts calls to moveToDestination: 0 shows one marker, 1 shows two, and 2 or more removes
    /// reached markers.
    /// </summary>
    private int moveCount = 0;
    /// <summary>
    /// Current stage, compared by string value against the constants below.
    /// </summary>
    [System.NonSerializedAttribute()]
    public static string taskState ;

    private string MOVE         = "MOVE";
    private string ATTACK_ENEMY_A = "ATTACK_ATTACK_ENEMY_A";
    private string HEAL = "HEAL";
    private string ATTACK_ENEMY_B = "ATTACK_ATTACK_ENEMY_B";
    private string SKILL = "STILL";     //用技能
    private string USESKILL = "USESKILL";     //用技能
    private string MOVEOUT = "MOVEOUT";  //英雄移出屏幕
                                
    /// <summary>
    /// Dialogue component on teachInfoBottom; showText calls left or right on it depending on the
    /// speaker key of each line.
    /// </summary>
    private Dialogue dialog;

    /// <summary>
    /// Set once the attackB table has finished, so the ATTACK_ENEMY_B check in Update does not
    /// restart that text while enemy B keeps attacking.
    /// </summary>
    private bool isShowAttackBText = false;
    private bool isGuideHealIcon = false;

    /// <summary>
    /// Sets the tutorial flag before base.Awake runs, so getIsTutorial already returns true during
    /// it. It then hides the text panel, registers this object's collider as the shared background
    /// collider and hides both HUD item icon groups.
    /// </summary>
    public override void Awake()
    {
        orientation = Screen.orientation;
        isTutorial = true;
        base.Awake();
        hideTeachInfo();
        dialog = (Dialogue)teachInfoBottom.GetComponent("Dialogue");
        BattleBg.bgCollider =this.gameObject.collider;
        hud.transform.Find("ItemIconsCCD").gameObject.SetActiveRecursively(false);
        hud.transform.Find("ItemIconsRL").gameObject.SetActiveRecursively(false);
    }

    public static bool getIsTutorial()
    {
        return isTutorial;
    }

    /// <summary>
    /// The body has no yield, so all setup runs on the first step and the empty enumerator ends the
    /// coroutine at once; base.Start runs as its own coroutine.
    /// </summary>
    public override IEnumerator Start()
    {

        StartCoroutine(base.Start());

        //ui in iphone5 is larger then ipad
        if(GData.isiPhone5)
        {
            // iPhone5 gets the background enlarged to 1137 square; other devices keep the size but
            // move the background to y = 0.
            SimpleSprite bg = (SimpleSprite)this.gameObject.GetComponent("SimpleSprite");//面版背景
            bg.SetSize(1137,1137);
        }else
        {
            var tmp = this.gameObject.transform.position;
            tmp.y = 0;
            this.gameObject.transform.position = tmp;
        }

        // Starts in text mode so the first table can be paged through by taps once it is shown.
        isShowDetails = true;
        initInfo();
        StartCoroutine(initEnemy());
        initHero();
        isHideHpBar = true;

        return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
    }

    private void initHero()
    {
        // Entry 0 is used as the healer and entry 1 as the priest throughout the file.
        tHealer = (Hero)Tutorial.heroHash[0];
        tPriest = (Hero)Tutorial.heroHash[1];
        // Max HP is read before the 400 damage below, so the stored value is the full amount the
        // heal lesson must restore.
        priestMaxHp = tPriest.realHp;
        healerMaxHp = tHealer.realHp;

        tPriest.addHp(-400);//为解说血量变化，修改牧师的值，改变其仇恨值
        tHealer.realAtk *= 2;
    }

    private void initInfo()
    {
        tempHash = getNeedDescriptionHash("before_move");
    }

    /// <summary>
    /// Both enemies are built from type TPA. After a one second wait they are revived, parked at x
    /// = -800 and x = 800 with 50 HP and no target, so nothing fights until attackEnemyA or
    /// attackEnemyB brings them in; enemy B also gets realCStk set to 0.
    /// </summary>
    private IEnumerator initEnemy()
    {

        enemyTable = new Hashtable {
             /* 陆战队 */
            {EnemyDataLib.TPA, enemyTrooperA},{EnemyDataLib.TPB, enemyTrooperA}};

        enemyA = createEnemyByType(EnemyDataLib.TPA);
        enemyB = createEnemyByType(EnemyDataLib.TPA);
        yield return new WaitForSeconds(1);
        enemyA.relive();
        enemyB.relive();

        enemyA.transform.position = new Vector3(-800, -29,GData.objLayer);
        enemyB.transform.position = new Vector3(800, -29,GData.objLayer);

        enemyA.realHp = 50;
        enemyB.realHp = 50;
        enemyA.setTarget(null);
        enemyB.setTarget(null);

        enemyB.realCStk = 0;

    }

    /// <summary>
    /// Instantiates the prefab for the type at (-700, -100) on the object layer and initialises it
    /// from the EnemyDataLib entry of the same type.
    /// </summary>
    private Enemy createEnemyByType(string type)
    {
        var offX = this.transform.position.x;
        var offset = new Vector2(offX, this.transform.position.y);
        GameObject go = Instantiate(enemyTable[type] as UnityEngine.Object, new Vector3(-700, -100,GData.objLayer), this.transform.rotation) as GameObject;
        Enemy enemy = (Enemy)go.GetComponent("Enemy");
        var cd = new CharacterData((Hashtable)EnemyDataLib.lib[type]);
        enemy.initData(cd);

        return enemy;
    }

    //加血教学
    public IEnumerator healPriest()
    {
        // The HEAL stage starts at once; the one second wait only delays the guide and the return
        // to play. Update ends this stage when the priest's HP equals priestMaxHp.
        taskState = HEAL;
        healMenu.gameObject.SetActiveRecursively(true);
        yield return new WaitForSeconds(1);

        isShowHealMenu = true;
        tHealer.gameObject.collider.enabled = true;
        // Cleared so fingerDown can start its heal hints, which need a null tempHash when the
        // touch ends.
        tempHash = null;
        healGuide(tHealer.transform.position);
        isShowDetails = false;
        isHideHpBar = false;
    }

    /// <summary>
    /// Sends the arrow 30 right of, 30 below and 50 lower in z than the first skill icon; Update in
    /// USESKILL then waits for the healer to reach CAST_STATE.
    /// </summary>
    public void useSkillShock()
    {
        //战斗后引导用不同技能
        hud.transform.position = new Vector3(hud.transform.position.x,hud.transform.position.y,GData.objLayer);
        isClickHub = true;
        taskState = USESKILL;
        guideObj.transform.position = new Vector3(skIcon1.transform.position.x+30,skIcon1.transform.position.y-30,skIcon1.transform.position.z-50);
    }

    //移动教学
    public void moveToDestination()
    {
        isShowDetails = false;

        // The first call, made when the before_move text ends, shows the priest's marker. The
        // second call, made when the move text ends, shows both markers. Later calls come from
        // isReachDestination and remove the marker just reached.
        switch(moveCount)
        {
            case 0:
                showOneDestination();
                break;
            case 1:
                StartCoroutine(showTwoDestination());
                break;
            case 2:
            case 3:
                StartCoroutine(destroyObj(moveCount));
                break;
            default:
                StartCoroutine(destroyObj(moveCount));
                break;
        }

        moveCount++;
    }

    /// <summary>
    /// Reports the tracking step for this arrival, destroys the marker at tempDestination and parks
    /// its arrow, then checks after half a second whether both markers are gone. The wait also lets
    /// Destroy take effect, since destroyed objects only compare equal to null after the frame
    /// ends.
    /// </summary>
    IEnumerator destroyObj(int moveCount)
    {

        if(moveCount == 2){
            Debug.Log("----------"+5+","+"move to target position2"+","+"false");
            TrackDMgr.instance.fueStep(5, "move to target position2", false);
        }else{
            Debug.Log("----------"+6+","+"move to target position3"+","+"false");
            TrackDMgr.instance.fueStep(6, "move to target position3", false);
        }

        // Unity's Vector3 equality is approximate, so this matches the marker whose position
        // isReachDestination just stored.
        if(targetA != null && tempDestination == targetA.transform.position){
            Destroy(targetA);
            hideGuide();
        }

        if (targetB != null && tempDestination == targetB.transform.position )
        {
            Destroy(targetB);
            iTween.Stop(guideObj_2);
            var va = guideObj_2.transform.position;
            // Parks the second arrow at x = 1000.
            va.x = 1000;
            guideObj_2.transform.position = va;
        }

        yield return new WaitForSeconds(0.5f);
        if(targetA == null && targetB == null)  //都到达目的地
        {
            hideGuide();
            iTween.Stop(guideObj_2);
            var vb = guideObj_2.transform.position;
            vb.x = 1000;
            guideObj_2.transform.position = vb;
            tempHash = getNeedDescriptionHash("before_attackA");
            // The before_attackA entry must exist in Tutorial.descriptionHash, since Count is read
            // here without a null check.
            if(tempHash.Count != 0){
                showText();
            }
            else
            {    
                attackEnemyA();
            }
        }
        
    }

    //攻击教学
    public void attackEnemyA()
    {
        isShowDetails = false;
        taskState = ATTACK_ENEMY_A;
        // Brings enemy A from its parked spot to (109, 43). The arrow runs from the priest to the
        // enemy, and its completion callback is attackEnemyA itself, so each finished run restarts
        // it until hideGuide stops the tween.
        enemyA.transform.position = new Vector3(109,43,GData.objLayer);
        showTutorial("attackEnemyA",tPriest.transform.position,enemyA.transform.position);

    }

    public void attackEnemyB()
    {
        taskState = ATTACK_ENEMY_B;
        healMenu.gameObject.SetActiveRecursively(false);    //关闭治疗应急按钮，也可以赋值影响技能面板
        // The priest stays unclickable until the attackB check in Update enables its collider
        // again.
        tPriest.gameObject.collider.enabled = false;
        isShowHealMenu = false; 
        isShowDetails = false;
        // Update in ATTACK_ENEMY_B watches this attack to start the attackB text.
        enemyB.moveToTarget(tHealer.gameObject);
    }

    public void enemyBGui()
    {
        // Like attackEnemyA, the completion callback names this method, so the arrow run from the
        // priest to enemy B repeats until hideGuide stops it.
        showTutorial("enemyBGui",tPriest.transform.position,(enemyB.transform.position));
    }
    //TextUI
    public void showTeachInfo()
    {
        // Hides the skip button every time, and the flag set below makes the next tap in text mode
        // advance the dialogue.
        teachInfoBottom.SetActiveRecursively(true);
        var skipBtn = teachInfoBottom.transform.Find("skipBtn").gameObject;
        skipBtn.SetActiveRecursively(false);
        isNeedHideTeachInfo = true;
    }
    
    /// <summary>
    /// Closes the text panel and clears isNeedHideTeachInfo; Awake calls this first so the panel
    /// starts hidden.
    /// </summary>
    public void hideTeachInfo()
    {
        if(!object.Equals(tempHash, 0))
        {
            teachInfoBottom.SetActiveRecursively(false);
            isNeedHideTeachInfo = false;
        }
    }

    /// <summary>
    /// Puts guideObj 50 above loopStart and tweens it at 200 units per second to 50 above loopEnd
    /// and 100 lower in z. With a funcName, the run happens once and iTween then calls that method
    /// on this gameObject. With null, the run loops with no callback.
    /// </summary>
    public void showTutorial(string funcName,Vector3 loopStart ,Vector3 loopEnd)
    {       
        float speed = 200;
        var vec3 = new  Vector3(loopStart.x,loopStart.y+50,loopStart.z);
        guideObj.transform.position = vec3;
        if (funcName != null)
        {
            guideObj.transform.localScale = new Vector3(1.1f,1.1f,1);
            iTween.MoveTo(guideObj, new Hashtable {
                {"x", loopEnd.x}
                ,{"y", loopEnd.y+50}
                ,{"z", loopEnd.z - 100}
                ,{"speed", speed}
                ,{"oncomplete", funcName}
                ,{"easetype", "easeOutQuint"}
                ,{"oncompletetarget", gameObject}
            });
        }
        else
        {
            iTween.MoveTo(guideObj, new Hashtable {
                {"x", loopEnd.x}
                ,{"y", loopEnd.y+50}
                ,{"z", loopEnd.z - 100}
                ,{"looptype", "loop"}
                ,{"speed", speed}
                ,{"easetype", "easeOutQuint"}
                
            });
        }

    }
    
    //技能显示
    public void healGuide(Vector3 healerVc3)
    {
        // Places the arrow 50 above the healer and 100 lower in z, with no tween.
        guideObj.transform.position = new Vector3(healerVc3.x,healerVc3.y+50, healerVc3.z - 100);
    }

    public void hideGuide()
    {
        // Stops every tween on the arrow and parks it at (-700, -29, 150).
        iTween.Stop(guideObj);
        guideObj.transform.position = new Vector3(-700,-29, 150);
    }

    /// <summary>
    /// Enters SKILL with only the healer clickable. After half a second, play is unlocked and the
    /// arrow sits over the healer, shrinking from 1.1 to 0.7 in a loop.
    /// </summary>
    public IEnumerator showSkillGui()
    {
        guideObj.transform.localScale = new Vector3(1.1f,1.1f,1);
        taskState = SKILL;
        tHealer.gameObject.collider.enabled = true;
        tPriest.gameObject.collider.enabled = false;
        yield return new WaitForSeconds(0.5f);
        isShowDetails = false;
        guideObj.transform.position = new  Vector3(tHealer.transform.position.x,tHealer.transform.position.y+50, tHealer.transform.position.z - 50);

        iTween.ScaleTo(guideObj, new Hashtable {{"scale", new Vector3(0.7f,0.7f,1)}, {"looptype", "loop"}});

    }
    //移动教学－显示一个目的地
    public void showOneDestination()
    {
        taskState = MOVE;
        healMenu.gameObject.SetActiveRecursively(false);  //关闭治疗应急按钮，也可以赋值影响技能面板

        // Both ends get 50 added to y by showTutorial. For destination[0] at (260, 125), the arrow
        // ends at (280, 105), 100 lower in z than the marker.
        targetA = Instantiate(targetCircelPrb,(Vector3)destination[0],this.transform.rotation) as GameObject;
        showTutorial(null,tPriest.transform.position+ new Vector3(0,0,-50),targetA.transform.position+new Vector3(20,-70,0)); 


    }

    public IEnumerator showTwoDestination()
    {
        // Half a second passes before the markers appear; the healer is made clickable so it can
        // walk to its own marker.
        yield return new WaitForSeconds(0.5f);
        taskState = MOVE;
        tHealer.gameObject.collider.enabled = true;
        //创建a ，b目的地
        targetA = Instantiate(targetCircelPrb,(Vector3)destination[1],this.transform.rotation) as GameObject;
        targetB = Instantiate(targetCircelPrb,(Vector3)destination[2],this.transform.rotation) as GameObject;

        yield return new WaitForSeconds(0.1f);
        guideObj.transform.position = tPriest.transform.position+new Vector3(0,50,0);

        // Both arrows loop over two seconds from above each hero to 20 right of and 20 below its
        // marker; for targetA at (317, 6) that point is (337, -14).
        iTween.MoveTo(guideObj, new Hashtable {
            {"x", targetA.transform.position.x+20}
            ,{"y", targetA.transform.position.y-20}
            ,{"z", targetA.transform.position.z - 100}
            ,{"looptype", "loop"}
            ,{"time", 2f}
            ,{"easetype", "easeOutQuint"}
        });

        
        guideObj_2.transform.position = tHealer.transform.position+new Vector3(0,50,0);
        iTween.MoveTo(guideObj_2, new Hashtable {
            {"x", targetB.transform.position.x+20}
            ,{"y", targetB.transform.position.y-20}
            ,{"z", targetB.transform.position.z -100}
            ,{"looptype", "loop"}
            ,{"time", 2f}
            ,{"easetype", "easeOutQuint"}
        });
    }
    //两个到达目的地都瞬间，销毁任务目标。
    public void reachDestination()
    {
        
        // Called from Update in MOVE while a hero is selected; each live marker is checked against
        // its own hero.
        if(targetA != null)  isReachDestination(tPriest,targetA.transform.position);
        if(targetB != null)  isReachDestination(tHealer,targetB.transform.position);
    }
     public void isReachDestination(Hero hero,Vector3 vec3)
     {
        // A hero counts as arrived within 40 units of the marker on both x and y. For the marker
        // at (317, 6), a priest at (290, 30) is 27 and 24 away, so it has arrived.
        var offset = new Vector2(40,40);
        if(Mathf.Abs(vec3.x - hero.transform.position.x)<offset.x &&
        Mathf.Abs(vec3.y - hero.transform.position.y) < offset.y)
        {
            tempDestination = vec3;
            // moveCount is already 1 after the first marker, so the first arrival runs the move
            // text, whose end removes the marker. Later arrivals go straight to moveToDestination.
            if(moveCount == 1)
            {
                tempHash = getNeedDescriptionHash("move");
                showText();
            }else
            {
                moveToDestination();

            }


         }

     }


     //主线教学地图位置判断
     public bool isReachMainTutorial(Vector3 vec3)
     {     
        // Distance ignores z. The priest counts as arrived when closer than one frame of movement,
        // for example 0.02 s times a speed of 100 gives 2 units. The texture message is sent on
        // every call that finds the priest in range, since Update evaluates this before its index
        // check.
        var dis = Vector2.Distance(tPriest.transform.position,vec3);
        var speed = Time.deltaTime*tPriest.realMspd;
        if(Mathf.Abs(dis) < speed){
            var mess = new Message(TargetIndicator.LOAD_TEXTURE_EVENT, this ,EnemyDataLib.TPA);
            MsgCenter.instance.dispatch(mess);
            return true;
        }else{
            return false;
        }
        
     }

     /// <summary>
     /// Returns the stored table object itself, or null for a missing key. showText and
     /// textStepDescription identify the active table by comparing references with this result,
     /// which works because each lookup returns the same instance.
     /// </summary>
     public Hashtable getNeedDescriptionHash(string type)
     {
        return Tutorial.descriptionHash.ContainsKey(type) ? (Tutorial.descriptionHash[type] as Hashtable) : null;
     }

     public void showText()
     {
        // Hides sCircel and ends any drawn line before the panel opens.
        sCircel.SetActiveRecursively(false);
        drawLineEnd();

        if(tempHash!= null){
            isShowDetails = true;
            tHealer.gameObject.collider.enabled = false;
            showTeachInfo();
            // A line with a MARINE key shows that text with the MARINE icon and the left layout;
            // any other line is read from its HEALER key and uses the right layout.
            if(index < tempHash.Count){
                var objName = teachInfoBottom.transform.Find("name").gameObject;                
                objName.SetActiveRecursively(true);

                var hash = tempHash[index] as Hashtable;
                Texture2D tTex = null;
                if (hash.ContainsKey("MARINE")) {
                    details.Text = hash["MARINE"] as string;             
                    tTex = Resources.Load("dialogueIco/"+"MARINE") as Texture2D;
                    dialog.left();                  
                } else {
                    details.Text = hash["HEALER"] as string;
                    tTex = Resources.Load("dialogueIco/"+"HEALER") as Texture2D; 
                    dialog.right();
                }
                
                heroIconObj.renderer.material.mainTexture = tTex;

                textStepDescription(tempHash, index);
            }
            index++;
            if(index == tempHash.Count)
            {
                var objName = teachInfoBottom.transform.Find("name").gameObject;                
                objName.SetActiveRecursively(false);
                // Each check compares references and runs the block whose table is the active one;
                // tables such as heal_drag or heal have no block and simply end.
                if(tempHash == getNeedDescriptionHash("before_move")){
                    moveToDestination();
                }

                if (tempHash == getNeedDescriptionHash("move")) 
                {
                    Destroy(targetA);
                    moveToDestination();
                }

                if(tempHash == getNeedDescriptionHash("before_attackA"))
                {
                    setSelectHeroIsNull();
                    attackEnemyA();
                }

                //治疗
                if(tempHash == getNeedDescriptionHash("beafore_heal"))
                {
                    setSelectHeroIsNull();
                    StartCoroutine(healPriest());
                }

                if(tempHash == getNeedDescriptionHash("before_attackB"))
                {
                    setSelectHeroIsNull();
                    attackEnemyB();
                }

                if(tempHash == getNeedDescriptionHash("attackB"))
                {
                    isShowDetails = false;
                    isShowAttackBText = true; 
                    enemyBGui();
                }

                if(tempHash == getNeedDescriptionHash("before_skill"))
                {
                    setSelectHeroIsNull();
                    isShowHealMenu = true;
                    StartCoroutine(showSkillGui());
                }

                if(tempHash == getNeedDescriptionHash("end")){
                    setSelectHeroIsNull();
                    moveOutSreen();
                }
                // Once the follow-up has run, the table is dropped and index returns to 0 for the
                // next one.
                tempHash = null;
                index = 0;
                isNeedHideTeachInfo = true;                
            }
        }
       
     }

     public void textStepDescription(Hashtable descriptions, int index)
     {
        if(descriptions == getNeedDescriptionHash("before_move"))
        {
            if(index == 1)
            {
                TrackDMgr.instance.fueStep(2, "tap to continue1", false);
            }else if(index == 2)
            {
                TrackDMgr.instance.fueStep(3, "tap to continue2", false);
            }
        }else if(descriptions == getNeedDescriptionHash("move"))
        {
            TrackDMgr.instance.fueStep(4, "move to target position", false);
        }else if(descriptions == getNeedDescriptionHash("beafore_heal"))
        {
            if(index == 0)
            {
                TrackDMgr.instance.fueStep(7, "marine attacks enemy1", false);
            }else if(index == 1)
            {
                TrackDMgr.instance.fueStep(8, "tap to continue3", false);
            }else if(index == 2)
            {
                TrackDMgr.instance.fueStep(9, "tap to continue4", false);
            }else if(index == 3)
            {
                TrackDMgr.instance.fueStep(10, "tap to continue5", false);
            }
        }else if(descriptions == getNeedDescriptionHash("heal"))
        {
            if(index == 0)
            {
                TrackDMgr.instance.fueStep(11, "heal marine", false);
            }
        }else if(descriptions == getNeedDescriptionHash("before_attackB"))
        {
            if(index == 0)
            {
                TrackDMgr.instance.fueStep(12, "heal marine completed", false);
            }
        }else if(descriptions == getNeedDescriptionHash("attackB"))
        {
            if(index == 1)
            {
                TrackDMgr.instance.fueStep(13, "marine attacks enemy2", false);
            }
        }else if(descriptions == getNeedDescriptionHash("before_skill"))
        {
            if(index == 0)
            {
                TrackDMgr.instance.fueStep(14, "marine killed enemy2", false);
            }
        }else if(descriptions == getNeedDescriptionHash("skill"))
        {
            if(index == 0)
            {
                TrackDMgr.instance.fueStep(15, "tap healbot ", false);
            }
        }else if(descriptions == getNeedDescriptionHash("end"))
        {
            if(index == 0)
            {
                TrackDMgr.instance.fueStep(16, "healer uses skill", false);
            }else
            {
                TrackDMgr.instance.fueStep(17, "heroes move out of screen", true);

            }
        }
     }

    public override void Update()
    {
        orientation = Screen.orientation;
        if(isMainTutorial)
        {
            
            if(isShowDetails)
            {
                // In text mode, a new touch advances the dialogue only while the panel is open.
                if(Input.touchCount > 0) {
                    if(Input.GetTouch(0).phase == TouchPhase.Began) {
                        if(isNeedHideTeachInfo)showText();
                    }
                 }
                
                //主线教学
                if(isReachMainTutorial(Tutorial.priestPosition) && index == 0 && !isNeedHideTeachInfo)
                {
                    showText();
                }

                // When both heroes are outside the background box, the tutorial flags are cleared
                // and the fire planet is chosen. If level 1's resources are missing, they are
                // downloaded at high priority through the asset loading scene; otherwise the main
                // menu and map are pushed onto NavMenu's scene stack and the battle scene loads.
                // The return skips the safety block for this frame.
                if(taskState == MOVEOUT && !heroIsInScreen(tHealer.gameObject)
                 && !heroIsInScreen(tPriest.gameObject))
                {
                    isTutorial = false;
                    isMainTutorial = false;
                    GData.currentPlanet = GData.FIRE;


                    if(!LevelMgr.checkLevelResource (1, GData.currentPlanet)){
                        GData.isGotoBattleDLC = true;
                        CacheMgr.instance.downloadHighPriorityRes ();
                        GotoProxy.fadeInScene(GotoProxy.LOADING_ASSETS);
                        return;
                    }else{
                        NavMenu.SenceStack(GotoProxy.MAIN_MENU);
                        NavMenu.SenceStack(GotoProxy.MAP);
                        GotoProxy.fadeInScene(GotoProxy.BATTLESCENE);
                    }
                }
            }
            else        //游戏进行时
            {
                //起点到终点的过程
                if(taskState == MOVE)
                {
                    // Markers are tested only while a hero is selected.
                    if(getSelectHero() != null) reachDestination();
                    //到达目的地后立即佂止箭头移动，防止与英雄碰触侦测
                    if(tPriest.getState() == "MOVE_STATE") hideGuide();
                    if(tHealer.getState() == "MOVE_STATE")
                    {
                        iTween.Stop(guideObj_2);
                        var v = guideObj_2.transform.position;
                        v.x = 1000;
                        guideObj_2.transform.position = v;
                    }
                }
                //攻击A点的敌符，点X被消灭后，触发神父加血点击事件
                if(taskState == ATTACK_ENEMY_A)
                {
                    // The arrow hides once the priest attacks. When enemy A dies, the beafore_heal
                    // table runs, or the heal lesson starts at once if that table is empty.
                    if(tPriest.getState() == "ATK_STATE") hideGuide();

                    if(enemyA.getState() == "DEAD_STATE")
                    {
                        tempHash = getNeedDescriptionHash("beafore_heal");
                        // showText switches to text mode, so this play-mode branch does not run
                        // again on the next frame.
                        if(tempHash.Count != 0)showText();
                        else StartCoroutine(healPriest());
                    }
                }
                //加血教学，让怪物B攻击医生
                if(taskState == HEAL)
                {
                    if(skHero == tHealer) hideGuide();

                    // Needs an exact match with priestMaxHp, so healing must bring the priest back
                    // to precisely its starting maximum.
                    if(tPriest.realHp == priestMaxHp)
                    {
                        tHealer. setTarget(null);
                        tempHash = getNeedDescriptionHash("before_attackB");
                        if(tempHash.Count != 0)showText();
                        else attackEnemyB();
                    }

                }

                //攻击B点，引导点X 攻击医生
                if(taskState == ATTACK_ENEMY_B)
                {
                    // Fires once the enemy is attacking and the healer has lost under 50 HP; for
                    // example, a maximum of 600 and a current 570 gives 30 lost, so the text
                    // starts.
                    if(enemyB.getState() == "ATK_STATE" && healerMaxHp - tHealer.realHp <50 && !isShowAttackBText)
                    {
                        tempHash = getNeedDescriptionHash("attackB");
                        tPriest.gameObject.collider.enabled = true;
                        if(tempHash.Count != 0)showText();
                        else enemyBGui();
                    }

                    if(tPriest.getState() == "ATK_STATE") hideGuide();

                    if(enemyB.getState() == "DEAD_STATE")
                    {
                        tempHash = getNeedDescriptionHash("before_skill");
                        if(tempHash.Count != 0)showText();
                        else StartCoroutine(showSkillGui());

                    }
                }  
                //技能

                if(taskState == SKILL)
                {
                    // When the healer becomes skHero, the skill text is shown while play stays
                    // unlocked, and useSkillShock moves the arrow to the skill icon.
                    if(skHero == tHealer)
                    {
                        tempHash = getNeedDescriptionHash("skill");
                        showText();
                        isShowDetails = false;
                        useSkillShock();
                    }
                }
                //显示箭头指向技能区域  
                if (taskState == USESKILL )
                {
                    // A cast by the healer ends the skill lesson and starts the closing text.
                    if(tHealer.getState() == "CAST_STATE")
                    {
                        hideGuide();
                        showEnd();
                    }
                }

                // Touches reach fingerDown only in play mode.
                if(Input.touchCount > 0) fingerDown();
            }
        }

        //为了教学安全，医生血量过低时防御增加，B点敌符降攻
        if(tHealer.realHp < 200)
        {
            // For example, at 180 HP the healer's defence becomes 1000 and enemy B's attack
            // becomes 1. This runs every frame, even when isMainTutorial is false.
            tHealer.realDef = 1000;
            enemyB.realAtk = 1;
        }
    }

     /// <summary>
     /// Enlarges this object's BoxCollider to 920 by 500 by 200, which heroIsInScreen then uses as
     /// the screen area. It then parks the arrow and runs the end text, or moves the heroes out at
     /// once if that table is empty.
     /// </summary>
     public void showEnd()
     {
        BoxCollider bc = (BoxCollider)GetComponent("BoxCollider");
        bc.size = new Vector3(920,500,200);
        guideObj.transform.position = new Vector3(-700,-29, 150);

        tempHash = getNeedDescriptionHash("end");

        if(tempHash.Count != 0) showText();
        else moveOutSreen();
     }

     
     public void moveOutSreen()
     {
        tempHash = null;
        taskState = MOVEOUT;
        // Both heroes are sent 1200 units right; Update finishes the tutorial once heroIsInScreen
        // is false for both.
        var position = tHealer.transform.position+new Vector3(1200,0,0);
        var position2 = tPriest.transform.position + new Vector3(1200,0,0);
        tPriest.move(position2);
        tHealer.move(position);
     }

     /// <summary>
     /// The collider bounds become an x-y rectangle, and the hero's point is shifted 70 left before
     /// the test, so a hero counts as inside until 70 past the right edge. With a right edge at
     /// 460, a hero at x = 520 tests 450 and is still inside.
     /// </summary>
     public bool heroIsInScreen(GameObject hero)
     {
        BoxCollider bc = (BoxCollider)GetComponent("BoxCollider");
        var bounds = bc.bounds;
        Vector3 pmin = bounds.min;
        Vector3 pmax = bounds.max;
        var bgRect   = new Rect(pmin.x, pmin.y, pmax.x - pmin.x, pmax.y - pmin.y);
        var vec       = new Vector2(hero.transform.position.x-70,hero.transform.position.y);

        return (bgRect.Contains(vec));
     }

    public void fingerDown()
    {
         // Only the first touch is read. The normal battle handler runs first and the tutorial
         // hint follows.
         if(Input.GetTouch(0).phase == TouchPhase.Began)
        {
            Vector2 fingerPos = Input.GetTouch(0).position;
            fingerDownHandler(fingerPos);
            if(taskState == HEAL)
            {
                
                // Selecting the healer in HEAL shows the heal_drag hint and loops the arrow from
                // the healer to the heal menu.
                if(getSelectHero() != null && getSelectHero().data.type == HeroData.HEALER)
                {
                    tempHash = getNeedDescriptionHash("heal_drag");
                    showText();
                    isShowDetails = false;
                    tHealer.gameObject.collider.enabled = true;
                    showTutorial(null,tHealer.transform.position+ new Vector3(50,0,50),healMenu.transform.position+new Vector3(30,-50,50));
                }
            }
        }
        if(Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            Vector2 fingerPos = Input.GetTouch(0).position;
            fingerUpHandler(fingerPos);
            if(taskState == HEAL)
            {
                // On release in HEAL with no text running, a healer in ATK_STATE gets the heal
                // text and the arrow hidden; otherwise the heal_hold text appears. Each path
                // clears isShowDetails right after showText, so the hint stays up while play
                // continues.
                if(tHealer.getState() == "ATK_STATE" && tempHash == null)
                {
                    tempHash = getNeedDescriptionHash("heal");
                    showText();
                    isShowDetails = false;
                    tHealer.gameObject.collider.enabled = true;
                    hideGuide();
                }else if(tempHash == null){
                    tempHash = getNeedDescriptionHash("heal_hold");
                    showText();
                    isShowDetails = false;
                    tHealer.gameObject.collider.enabled = true;
                }
            }
        }
        if(Input.GetTouch(0).phase == TouchPhase.Moved)
        {
             Vector2 fingerPos = Input.GetTouch(0).position;
             fingerMoveHandler(fingerPos);
        }
    }

     public override void OnDestroy()
     {
        // Removes tutorial objects and clears both managers. It also resets the static bgCollider
        // and isTutorial, so getIsTutorial reports false afterwards.
        Destroy(enemyA);
        Destroy(enemyB);
        HeroMgr.clear();
        EnemyMgr.clear();
        Destroy(sCircel);
        bgCollider = null;
        isTutorial = false;
     }
}
