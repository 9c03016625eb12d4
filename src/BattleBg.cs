/*
 * Runs the battle field's hero control. Awake spawns each selected hero at one of four cycled
 * slots, sends it 500 units right, and stores this object's collider as the static field area.
 * Each frame, touch or mouse input becomes fingerDown, fingerMove and fingerUp calls. A press
 * picks a hero, a drag draws a line and circle from it, and the release orders a move, attack,
 * heal or queued skill depending on the tag under the pointer. Colliders are resized during a drag
 * and restored on release. The last commanded hero becomes skHero: its skills fill the two icons
 * and are cast by the slot handlers.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BattleBg : MonoBehaviour
{
	/// <summary>
	/// Hero prefabs; any left unassigned in the Inspector are loaded through CacheMgr the first
	/// time a hero of that type spawns.
	/// </summary>
	public GameObject healbot;

	public GameObject marine;

	public GameObject trainer;

	public GameObject cowboy;

	public GameObject wizard;

	public GameObject priest;

	public GameObject druid;

	public GameObject tank;

	/// <summary>
	/// Circle marking the line's end point; its local scale (0, 0.8 or 1) also serves as the drag
	/// state that Update and fingerMoveHandler test.
	/// </summary>
	public GameObject sCircel;

	public GameObject nameTxt;

	public SkillManager skillManager;

	public GameObject skIcon1;

	public GameObject skIcon2;

	public TargetIndicator targetIndtr;

	public HealMenu healMenu;

	public HUDItemIconCCD consumeItems;

	[HideInInspector]
	public Vector3 startTouch;

	[HideInInspector]
	public Vector3 lastTouch;

	[HideInInspector]
	public RaycastHit outHit;

	[HideInInspector]
	public Ray ray;

	[HideInInspector]
	public LineRenderer mLine;

	public Material aMaterial;

	public UIButton testBtn;

	/// <summary>
	/// Gate shared by every instance: a slot handler casts only while it is true and clears it
	/// before casting.
	/// </summary>
	[NonSerialized]
	public static bool canUseSkill = true;

	/// <summary>
	/// Field area used by getPointInScreen and drawLineMove; set at the end of a non-tutorial Awake
	/// and cleared in OnDestroy.
	/// </summary>
	[NonSerialized]
	public static Collider bgCollider;

	/// <summary>
	/// Hero whose skills are on the icons; the slot handlers and clearAllCD read it without a null
	/// check.
	/// </summary>
	protected Hero skHero = null;

	/// <summary>
	/// Hero grabbed by the current press, or null when the press missed; fingerMove and fingerUp do
	/// nothing while it is null.
	/// </summary>
	private Hero selectedHero;

	private GameObject skills;

	/// <summary>
	/// Factor applied to collider width and height during a drag; shrinking divides by the same
	/// value, so 100 x 120 becomes 200 x 240 and then 100 x 120 again.
	/// </summary>
	private float ENLARGE_SCALE_SELECTION = 2f;

	private bool isDrag;

	private GameObject selectObj;

	/// <summary>
	/// Clamped end of the last drawn line; fingerUpHandler moves the hero here when the release
	/// lands on an untagged-for-command object.
	/// </summary>
	private Vector3 movePosition;

	/// <summary>
	/// Hero types whose colliders were scaled by 0.001 in the current drag, keyed by type; emptied
	/// at the end of each shrinkHeroColliders.
	/// </summary>
	private Hashtable healerObj = new Hashtable();

	public ScreenOrientation orientation;

	[HideInInspector]
	public int skillCastCount;

	/// <summary>
	/// Saved on press from the grabbed hero's collider: CY holds size.y and CX holds center.y,
	/// written back on release.
	/// </summary>
	public float selectHeroCX;

	public float selectHeroCY;

	/// <summary>
	/// Picks a random whole-number point inside the field with margins. Example: width 1500 gives
	/// 100 on each side, and height 800 gives 100 at the bottom and 200 at the top. The margins use
	/// integer division, and the coordinates are truncated to int. bgCollider must be set first.
	/// </summary>
	public static Vector3 getPointInScreen()
	{
		int num = (int)(bgCollider.bounds.max.x - bgCollider.bounds.min.x);
		int num2 = (int)UnityEngine.Random.Range(bgCollider.bounds.min.x + num / 15, bgCollider.bounds.max.x - num / 15);
		int num3 = (int)(bgCollider.bounds.max.y - bgCollider.bounds.min.y);
		int num4 = (int)UnityEngine.Random.Range(bgCollider.bounds.min.y + num3 / 8, bgCollider.bounds.max.y - num3 / 4);
		return new Vector3(num2, num4, 0f);
	}

	public virtual void Awake()
	{
		orientation = Screen.orientation;
		skillCastCount = 0;
		isDrag = false;
		// Spawn slots; the slot index is num % 4, so a fifth selected hero reuses the first slot.
		ArrayList arrayList = new ArrayList(new Vector2[4]
		{
			new Vector2(-482f, 71f),
			new Vector2(-340f, 0f),
			new Vector2(-581f, 0f),
			new Vector2(-479f, -77f)
		});
		int num = 0;
		// The tutorial spawns nothing here and leaves bgCollider unassigned; drawLineMove reads
		// this object's own collider in that case.
		if (TutorialBattleBg.getIsTutorial())
		{
			return;
		}
		// Rebuilt on each battle: one entry per selected hero, with nickname under "c" and level
		// under "l".
		TrackDMgr.levelUsedHeroes.Clear();
		foreach (HeroData heroData in UserInfo.heroDataList)
		{
			if (!heroData.isSelect)
			{
				continue;
			}
			GameObject gameObject = null;
			Vector2 vector = (Vector2)arrayList[num % 4];
			TrackDMgr.levelUsedHeroes.Add(new Hash
			{
				{
					"c",
					heroData.nickName
				},
				{
					"l",
					heroData.lv
				}
			});
			string type = heroData.type;
			// Chooses the prefab by type. In each branch, the prefab is loaded if needed,
			// instantiated at the slot on GData.objLayer, and an achievement counter is raised.
			if (!(type == HeroData.HEALER))
			{
				if (!(type == HeroData.MARINE))
				{
					if (!(type == HeroData.TRAINER))
					{
						if (!(type == HeroData.PRIEST))
						{
							if (!(type == HeroData.WIZARD))
							{
								if (!(type == HeroData.COWBOY))
								{
									if (!(type == HeroData.TANK))
									{
										if (type == HeroData.DRUID)
										{
											if (!druid)
											{
												druid = CacheMgr.getHeroPrb(HeroData.DRUID);
											}
											gameObject = (GameObject)UnityEngine.Object.Instantiate(druid, new Vector3(vector.x, vector.y, GData.objLayer), base.transform.rotation);
											AchievementManager.incrAchievement("USE_DRUID_100_TIMES");
										}
									}
									else
									{
										if (!tank)
										{
											tank = CacheMgr.getHeroPrb(HeroData.TANK);
										}
										gameObject = (GameObject)UnityEngine.Object.Instantiate(tank, new Vector3(vector.x, vector.y, GData.objLayer), base.transform.rotation);
										AchievementManager.incrAchievement("USE_TANK_100_TIMES");
									}
								}
								else
								{
									if (!cowboy)
									{
										cowboy = CacheMgr.getHeroPrb(HeroData.COWBOY);
									}
									gameObject = (GameObject)UnityEngine.Object.Instantiate(cowboy, new Vector3(vector.x, vector.y, GData.objLayer), base.transform.rotation);
									AchievementManager.incrAchievement("USE_COWBOY_100_TIMES");
								}
							}
							else
							{
								if (!wizard)
								{
									wizard = CacheMgr.getHeroPrb(HeroData.WIZARD);
								}
								gameObject = (GameObject)UnityEngine.Object.Instantiate(wizard, new Vector3(vector.x, vector.y, GData.objLayer), base.transform.rotation);
								AchievementManager.incrAchievement("USE_WIZARD_100_TIMES");
							}
						}
						else
						{
							if (!priest)
							{
								priest = CacheMgr.getHeroPrb(HeroData.PRIEST);
							}
							gameObject = (GameObject)UnityEngine.Object.Instantiate(priest, new Vector3(vector.x, vector.y, GData.objLayer), base.transform.rotation);
							AchievementManager.incrAchievement("USE_PRIEST_100_TIMES");
						}
					}
					else
					{
						if (!trainer)
						{
							trainer = CacheMgr.getHeroPrb(HeroData.TRAINER);
						}
						gameObject = (GameObject)UnityEngine.Object.Instantiate(trainer, new Vector3(vector.x, vector.y, GData.objLayer), base.transform.rotation);
						AchievementManager.incrAchievement("USE_TRAINER_100_TIMES");
					}
				}
				else
				{
					if (!marine)
					{
						marine = CacheMgr.getHeroPrb(HeroData.MARINE);
					}
					gameObject = (GameObject)UnityEngine.Object.Instantiate(marine, new Vector3(vector.x, vector.y, GData.objLayer), base.transform.rotation);
					AchievementManager.incrAchievement("USE_MARINE_100_TIMES");
				}
			}
			else
			{
				if (!healbot)
				{
					healbot = CacheMgr.getHeroPrb(HeroData.HEALER);
				}
				gameObject = (GameObject)UnityEngine.Object.Instantiate(healbot, new Vector3(vector.x, vector.y, GData.objLayer), base.transform.rotation);
				AchievementManager.incrAchievement("USE_HEALER_100_TIMES");
			}
			// Only selected heroes advance the slot counter, since unselected entries skip the
			// loop body earlier.
			num++;
			Hero component = (Hero)gameObject.GetComponent("Hero");
			component.initData(heroData);
			// Each hero walks in from its slot to a point 500 units to the right.
			Vector3 position = gameObject.transform.position + new Vector3(500f, 0f, 0f);
			component.move(position);
		}
		bgCollider = base.gameObject.collider;
	}

	public virtual IEnumerator Start()
	{
		// Reports the number of heroes registered in HeroMgr.heroHash once all Awake spawning is
		// done.
		Message msg = new Message(MsgCenter.CREATE_HERO_COMPLETE, this, HeroMgr.heroHash.Count);
		msg.name = MsgCenter.CREATE_HERO_COMPLETE;
		msg.sender = base.gameObject;
		MsgCenter.instance.dispatch(msg);
		// Both listeners are removed in OnDestroy.
		MsgCenter.instance.addListener(MsgCenter.FALL_DOWN, new CompilerGenerated.MessageCallable(this.heroFallDown));
		MsgCenter.instance.addListener(MsgCenter.LEVEL_VICTORY, new CompilerGenerated.MessageCallable(this.onHideDrawLine));
		// Icons stay hidden until changeSkillDisplay shows a chosen hero's skills.
		skIcon1.renderer.enabled = false;
		skIcon2.renderer.enabled = false;
		// Creates mLine, which the input handlers and ScreenChangeMove use from the first input
		// on.
		drawLineInit();
		consumeItems.clearCDHandler = new CompilerGenerated.HandlerCallable(this.clearAllCD);
		yield return Resources.UnloadUnusedAssets();
	}

	public virtual void castSkillAchievements()
	{
		// Uses equality, so the achievement fires once, when the twentieth cast of this battle
		// lands; the count resets only in Awake.
		if (skillCastCount == 20)
		{
			AchievementManager.updateAchievement("20SKILL_1BATTLE", 1);
		}
	}

	public virtual void useItemAchievements()
	{
	}

	public virtual void skillSlotHandler1()
	{
		// Casts skHero's first listed skill at the hero's current target. The arguments are the
		// field, the caster and the target, and isPop is false to mark a slot cast, while
		// fingerUpHandler sets it true for popped skills.
		if (canUseSkill)
		{
			canUseSkill = false;
			ArrayList skillList = skHero.getSkillList();
			object obj = skillList[0];
			if (!(obj is SkillData))
			{
				obj = RuntimeServices.Coerce(obj, typeof(SkillData));
			}
			SkillData skillData = (SkillData)obj;
			SkillManager.isPop = false;
			skillManager.callSkill(skillData.skillName, (UnityScript.Lang.Array)new GameObject[3]
			{
				base.gameObject,
				skHero.gameObject,
				skHero.getTarget()
			});
			skillCastCount++;
			castSkillAchievements();
		}
	}

	public virtual void skillSlotHandler2()
	{
		// Same as skillSlotHandler1, but casts the second skill in skHero's list.
		if (canUseSkill)
		{
			canUseSkill = false;
			ArrayList skillList = skHero.getSkillList();
			object obj = skillList[1];
			if (!(obj is SkillData))
			{
				obj = RuntimeServices.Coerce(obj, typeof(SkillData));
			}
			SkillData skillData = (SkillData)obj;
			SkillManager.isPop = false;
			skillManager.callSkill(skillData.skillName, (UnityScript.Lang.Array)new GameObject[3]
			{
				base.gameObject,
				skHero.gameObject,
				skHero.getTarget()
			});
			skillCastCount++;
			castSkillAchievements();
		}
	}

	public virtual void setSkEffect(string skName)
	{
	}

	public virtual void Update()
	{
		// Refreshed every frame, so FixedUpdate sees a rotation only if it runs between the
		// rotation and the next Update.
		orientation = Screen.orientation;
		if (GData.isBattleEnd)
		{
			// After the battle ends, the heal menu is switched off again on every frame.
			healMenu.gameObject.SetActiveRecursively(false);
		}
		if (!GData.paused)
		{
			if (GData.isiOS)
			{
				// On iOS, touch 0 alone drives the handlers; elsewhere, the left mouse button
				// does, with a press, release or hold each routed to one handler per frame.
				if (Input.touchCount > 0f && Input.GetTouch(0).phase == TouchPhase.Began)
				{
					Vector2 position = Input.GetTouch(0).position;
					fingerDownHandler(position);
				}
				if (Input.touchCount > 0f && Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					Vector2 position2 = Input.GetTouch(0).position;
					fingerUpHandler(position2);
				}
				if (Input.touchCount > 0f && Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					Vector2 position3 = Input.GetTouch(0).position;
					fingerMoveHandler(position3);
				}
			}
			else if (Input.GetMouseButtonDown(0))
			{
				fingerDownHandler(Input.mousePosition);
			}
			else if (Input.GetMouseButtonUp(0))
			{
				fingerUpHandler(Input.mousePosition);
			}
			else if (Input.GetMouseButton(0))
			{
				fingerMoveHandler(Input.mousePosition);
			}
		}
		// Ends a drag that lost its release event, such as a touch cancelled by the system; a
		// mouse button still held is a drag going on.
		if (Input.touchCount == 0 && !Input.GetMouseButton(0) && (bool)sCircel && sCircel.transform.localScale != new Vector3(0f, 0f, 0f))
		{
			drawLineEnd();
		}
		if (GData.isTouch4)
		{
			// Each runs on the frame whose time passes its mark: every 2 s, and 4 s into every 5 s.
			if (Time.time % 2f < Time.deltaTime)
			{
				GC.Collect();
			}
			if (Time.time % 5f >= 4f && Time.time % 5f - 4f < Time.deltaTime)
			{
				Resources.UnloadUnusedAssets();
			}
		}
	}

	public virtual void FixedUpdate()
	{
		if (orientation != Screen.orientation)
		{
			ScreenChangeMove();
		}
	}

	public virtual void ScreenChangeMove()
	{
		// A visible line means a drag is in progress, so the rotation ends it as a release at
		// touch 0's position.
		if (mLine.enabled)
		{
			Vector2 position = Input.GetTouch(0).position;
			fingerUpHandler(position);
		}
	}

	private void enlargeHeroColliders()
	{
		// Iterates over a copy of the hero table. Each hero's isEnlarged flag makes repeat calls
		// in the same drag do nothing.
		Hashtable hashtable = (Hashtable)HeroMgr.heroHash.Clone();
		foreach (string item in hashtable.Keys)
		{
			Hero hero = (Hero)hashtable[item];
			BoxCollider boxCollider = (BoxCollider)hero.gameObject.collider;
			if (!hero.isEnlarged)
			{
				// The healer's collider is not scaled; its center y is set to 40, and
				// shrinkHeroColliders puts it at 60.
				if (hero.data.type == HeroData.HEALER)
				{
					int y = 40;
					Vector3 center = boxCollider.center;
					Vector3 center2 = center;
					float num = center2.y = y;
					Vector3 vector2 = boxCollider.center = center2;
				}
				else if (healMenu.isAddHp(hero.gameObject))
				{
					// A hero the heal menu can add HP to gets its box scaled to 0.001 of its size,
					// so raycasts during the drag reach the heal menu icons instead. healerObj
					// records it by type so shrinkHeroColliders knows to divide by 0.001 rather
					// than by ENLARGE_SCALE_SELECTION.
					float num2 = boxCollider.size.x * 0.001f;
					Vector3 size = boxCollider.size;
					Vector3 size2 = size;
					float num3 = size2.x = num2;
					Vector3 vector4 = boxCollider.size = size2;
					float num4 = boxCollider.size.y * 0.001f;
					Vector3 size3 = boxCollider.size;
					Vector3 size4 = size3;
					float num5 = size4.y = num4;
					Vector3 vector6 = boxCollider.size = size4;
					healerObj[hero.data.type] = true;
				}
				else
				{
					float num6 = boxCollider.size.x * ENLARGE_SCALE_SELECTION;
					Vector3 size5 = boxCollider.size;
					Vector3 size6 = size5;
					float num7 = size6.x = num6;
					Vector3 vector8 = boxCollider.size = size6;
					float num8 = boxCollider.size.y * ENLARGE_SCALE_SELECTION;
					Vector3 size7 = boxCollider.size;
					Vector3 size8 = size7;
					float num9 = size8.y = num8;
					Vector3 vector10 = boxCollider.size = size8;
				}
				hero.isEnlarged = true;
			}
		}
	}

	private void enlargeEnemyColliders()
	{
		// Doubles every enemy collider not yet enlarged, making an enemy easier to hit while
		// dragging toward it.
		Hashtable hashtable = (Hashtable)EnemyMgr.enemyHash.Clone();
		if (hashtable.Count <= 0)
		{
			return;
		}
		foreach (string item in hashtable.Keys)
		{
			Enemy enemy = (Enemy)hashtable[item];
			BoxCollider boxCollider = (BoxCollider)enemy.gameObject.collider;
			if (!enemy.isEnlarged)
			{
				float num = boxCollider.size.x * ENLARGE_SCALE_SELECTION;
				Vector3 size = boxCollider.size;
				Vector3 size2 = size;
				float num2 = size2.x = num;
				Vector3 vector = boxCollider.size = size2;
				float num3 = boxCollider.size.y * ENLARGE_SCALE_SELECTION;
				Vector3 size3 = boxCollider.size;
				Vector3 size4 = size3;
				float num4 = size4.y = num3;
				Vector3 vector2 = boxCollider.size = size4;
				enemy.isEnlarged = true;
			}
		}
	}

	private void shrinkHeroColliders()
	{
		Hashtable hashtable = (Hashtable)HeroMgr.heroHash.Clone();
		foreach (string item in hashtable.Keys)
		{
			Hero hero = (Hero)hashtable[item];
			BoxCollider boxCollider = (BoxCollider)hero.gameObject.collider;
			// Only heroes still marked enlarged are restored. That keeps each shrink paired with
			// exactly one enlarge.
			if (!hero.isEnlarged)
			{
				continue;
			}
			// Undoes each of the three cases in enlargeHeroColliders: healer center back to 60,
			// recorded heal targets divided by 0.001, and all others divided by
			// ENLARGE_SCALE_SELECTION.
			if (hero.data.type == HeroData.HEALER)
			{
				int y = 60;
				Vector3 center = boxCollider.center;
				Vector3 center2 = center;
				float num = center2.y = y;
				Vector3 vector = boxCollider.center = center2;
			}
			else if (RuntimeServices.ToBool(healerObj[hero.data.type]))
			{
				float num2 = boxCollider.size.x / 0.001f;
				Vector3 size = boxCollider.size;
				Vector3 size2 = size;
				float num3 = size2.x = num2;
				Vector3 vector3 = boxCollider.size = size2;
				float num4 = boxCollider.size.y / 0.001f;
				Vector3 size3 = boxCollider.size;
				Vector3 size4 = size3;
				float num5 = size4.y = num4;
				Vector3 vector4 = boxCollider.size = size4;
			}
			else
			{
				float num6 = boxCollider.size.x / ENLARGE_SCALE_SELECTION;
				Vector3 size5 = boxCollider.size;
				Vector3 size6 = size5;
				float num7 = size6.x = num6;
				Vector3 vector6 = boxCollider.size = size6;
				float num8 = boxCollider.size.y / ENLARGE_SCALE_SELECTION;
				Vector3 size7 = boxCollider.size;
				Vector3 size8 = size7;
				float num9 = size8.y = num8;
				Vector3 vector8 = boxCollider.size = size8;
			}
			hero.isEnlarged = false;
		}
		healerObj.Clear();
	}

	private void shrinkEnemyColliders()
	{
		// Halves every enemy collider flagged as enlarged and clears the flag, pairing with
		// enlargeEnemyColliders.
		Hashtable hashtable = (Hashtable)EnemyMgr.enemyHash.Clone();
		if (hashtable.Count <= 0)
		{
			return;
		}
		foreach (string item in hashtable.Keys)
		{
			Enemy enemy = (Enemy)hashtable[item];
			BoxCollider boxCollider = (BoxCollider)enemy.gameObject.collider;
			if (enemy.isEnlarged)
			{
				float num = boxCollider.size.x / ENLARGE_SCALE_SELECTION;
				Vector3 size = boxCollider.size;
				Vector3 size2 = size;
				float num2 = size2.x = num;
				Vector3 vector = boxCollider.size = size2;
				float num3 = boxCollider.size.y / ENLARGE_SCALE_SELECTION;
				Vector3 size3 = boxCollider.size;
				Vector3 size4 = size3;
				float num4 = size4.y = num3;
				Vector3 vector2 = boxCollider.size = size4;
				enemy.isEnlarged = false;
			}
		}
	}

	public virtual void fingerDownHandler(Vector3 pos)
	{
		// The press point is converted to world space at GData.lineLayer depth for the line and
		// the heal menu. The raycast mask 256 admits only layer 8, and the hit must also carry the
		// "Player" tag.
		isDrag = false;
		sCircel.SetActiveRecursively(true);
		Vector3 vector = new Vector3(pos.x, pos.y, GData.lineLayer);
		Vector3 vector2 = Camera.mainCamera.ScreenToWorldPoint(vector);
		Ray ray = Camera.main.ScreenPointToRay(pos);
		int layerMask = 256;
		if (Physics.Raycast(ray, out outHit, float.PositiveInfinity, layerMask) && outHit.transform.tag == "Player")
		{
			BoxCollider boxCollider = (BoxCollider)outHit.transform.gameObject.collider;
			// The collider's original height and centre y are saved before they are shrunk below;
			// fingerUpHandler writes them back.
			selectHeroCY = boxCollider.size.y;
			selectHeroCX = boxCollider.center.y;
			selectedHero = (Hero)outHit.transform.gameObject.GetComponent("Hero");
			// Pressing the healer stops it and hides its HP bar. The heal menu opens above it,
			// unless the healer is dead. Hero colliders are then resized so the menu icons can be
			// hit.
			if ((selectedHero.data as HeroData).type == HeroData.HEALER)
			{
				if (!selectedHero.data.isDead)
				{
					healMenu.initIcons();
				}
				(selectedHero as Healer).stopMoving();
				(selectedHero as Healer).isDown = true;
				(selectedHero as Healer).hpBar.gameObject.SetActiveRecursively(false);
				// This return skips the heal menu and the shrink below; the saved values still let
				// fingerUpHandler restore the collider.
				if (TutorialBattleBg.getIsTutorial() && !TutorialBattleBg.isShowHealMenu)
				{
					return;
				}
				healMenu.transform.position = outHit.transform.position + new Vector3(0f, 200f, -400f);
				healMenu.fingerDownHandler(vector2);
				enlargeHeroColliders();
			}
			else
			{
				// Pressing any other hero starts a zero-length line at the press point and
				// enlarges enemies as drop targets.
				startTouch = vector2;
				drawLineStart(vector2);
				selectedHero.highLight();
				enlargeEnemyColliders();
			}
			// The grabbed hero's own box shrinks to 0.75 of its height and drops by one sixth of
			// the new height. Example: height 120 with center y 60 becomes height 90 with center y
			// 45.
			float num = boxCollider.size.y * 0.75f;
			Vector3 size = boxCollider.size;
			Vector3 size2 = size;
			float num2 = size2.y = num;
			Vector3 vector3 = boxCollider.size = size2;
			float num3 = boxCollider.center.y - boxCollider.size.y / 6f;
			Vector3 center = boxCollider.center;
			Vector3 center2 = center;
			float num4 = center2.y = num3;
			Vector3 vector4 = boxCollider.center = center2;
		}
		else
		{
			selectedHero = null;
		}
	}

	public virtual void fingerMoveHandler(Vector3 pos)
	{
		// After the battle ends, outside the tutorial, any move just clears the line.
		if (GData.isBattleEnd && !TutorialBattleBg.getIsTutorial())
		{
			drawLineEnd();
		}
		else
		{
			if (!(selectedHero != null))
			{
				return;
			}
			sCircel.SetActiveRecursively(true);
			Vector3 vector = Camera.mainCamera.ScreenToWorldPoint(pos);
			isDrag = true;
			selectedHero.cancelHighLight();
			if (selectedHero.data.type == HeroData.HEALER)
			{
				enlargeHeroColliders();
				healMenu.fingerMoveHandler(vector);
			}
			// Raycasts on all layers. A hit whose tag matches the hero's target tag is a valid
			// target; anything else is open ground.
			Ray ray = Camera.main.ScreenPointToRay(pos);
			if (Physics.Raycast(ray, out outHit))
			{
				string tag = outHit.transform.tag;
				string text = selectedHero.getTargetTagType();
				if (tag == text)
				{
					// Dragging the healer over a selected heal-menu icon hides the line and
					// circle.
					if (selectedHero.data.type == HeroData.HEALER && healMenu.selectIcon(vector) != null)
					{
						mLine.SetWidth(0f, 0f);
						sCircel.SetActiveRecursively(false);
					}
					else
					{
						// On a valid target, the line turns red at width 360 and its end snaps to
						// the target's position. The target is highlighted and remembered in
						// selectObj.
						Character component = (Character)outHit.transform.gameObject.GetComponent("Character");
						mLine.SetColors(Color.red, Color.red);
						mLine.SetWidth(360f, 360f);
						lastTouch = outHit.transform.position;
						selectObj = outHit.transform.gameObject;
						component.highLight();
						targetIndtr.show((selectedHero.data as HeroData).type, component.data.type);
						lastTouch.z = GData.lineLayer;
						// Growing starts only at exactly 0.8, so later frames of the same hover,
						// which see the tween's in-between values, do not restart it.
						if (sCircel.transform.localScale.x == 0.8f)
						{
							iTween.ScaleTo(sCircel, new Hash
							{
								{
									"scale",
									new Vector3(1f, 1f, 1f)
								},
								{
									"time",
									0.2f
								},
								{
									"easetype",
									"linear"
								}
							});
						}
						if (selectedHero.data.type == HeroData.HEALER)
						{
							healMenu.glowIconByType(component.data.type);
						}
					}
				}
				else
				{
					if (healMenu.selectIco && selectedHero.data.type == HeroData.HEALER)
					{
						mLine.SetWidth(0f, 0f);
						sCircel.SetActiveRecursively(false);
					}
					else
					{
						// On open ground, the line is green at width 180 and ends at the pointer.
						// Any target highlighted earlier loses its highlight.
						mLine.SetWidth(180f, 180f);
						targetIndtr.hide();
					}
					if (selectObj != null)
					{
						Character component2 = (Character)selectObj.GetComponent("Character");
						component2.cancelHighLight();
						selectObj = null;
					}
					mLine.SetColors(Color.green, Color.green);
					lastTouch = vector;
					lastTouch.z = GData.lineLayer;
					// Scale 1 means the pointer just left a target, and 0 means the circle
					// collapsed after an earlier line end; both reset to the 0.8 drag size.
					if (sCircel.transform.localScale.x == 1f || sCircel.transform.localScale.x == 0f)
					{
						sCircel.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
					}
				}
			}
			// The line always starts at the hero's current position. If the raycast missed,
			// lastTouch keeps its previous value.
			startTouch = selectedHero.transform.position;
			startTouch.z = GData.lineLayer;
			drawLineMove(startTouch, lastTouch);
		}
	}

	public virtual void fingerUpHandler(Vector3 pos)
	{
		// Hides the target indicator, then writes the press-time collider values back onto the
		// grabbed hero before deciding what the release means.
		Vector3 vector = Camera.mainCamera.ScreenToWorldPoint(pos);
		targetIndtr.hide();
		if (GData.isBattleEnd && !TutorialBattleBg.getIsTutorial())
		{
			drawLineEnd();
		}
		else
		{
			if (!(selectedHero != null))
			{
				return;
			}
			BoxCollider boxCollider = (BoxCollider)selectedHero.gameObject.collider;
			float num = selectHeroCY;
			Vector3 size = boxCollider.size;
			Vector3 size2 = size;
			float num2 = size2.y = num;
			Vector3 vector2 = boxCollider.size = size2;
			float num3 = selectHeroCX;
			Vector3 center = boxCollider.center;
			Vector3 center2 = center;
			float num4 = center2.y = num3;
			Vector3 vector3 = boxCollider.center = center2;
			drawLineEnd();
			selectedHero.cancelHighLight();
			if (selectedHero.data.type == HeroData.HEALER)
			{
				// outHit here still holds the last raycast from fingerMoveHandler. In the tutorial
				// without a heal menu, releasing the healer over background moves it to the
				// circle.
				if (TutorialBattleBg.getIsTutorial() && !TutorialBattleBg.isShowHealMenu && outHit.transform.tag == "Background")
				{
					selectedHero.move(sCircel.transform.position);
				}
				(selectedHero as Healer).isDown = false;
				// The heal menu reports whether it handled the release. If so, the healer becomes
				// skHero, colliders are restored, and the world raycast is skipped.
				if (healMenu.fingerUpHandler(vector))
				{
					skHero = selectedHero;
					changeSkillDisplay();
					skHero.selecting();
					skHero.showLightCircel();
					shrinkHeroColliders();
					shrinkEnemyColliders();
					return;
				}
			}
			else
			{
				sCircel.SetActiveRecursively(true);
			}
			Ray ray = Camera.main.ScreenPointToRay(pos);
			if (Physics.Raycast(ray, out outHit))
			{
				if (selectObj != null)
				{
					Character component = (Character)selectObj.GetComponent("Character");
					component.cancelHighLight();
					selectObj = null;
				}
				// Releasing a hero on itself only selects it, which shows its skills. Releasing it
				// on another hero is a heal, and only for a living hero that targets "Player".
				if (outHit.transform.tag == "Player")
				{
					if (selectedHero.gameObject == outHit.transform.gameObject)
					{
						skHero = selectedHero;
						changeSkillDisplay();
						skHero.selecting();
						skHero.showLightCircel();
					}
					else
					{
						if (selectedHero.getTargetTagType() != "Player")
						{
							shrinkHeroColliders();
							shrinkEnemyColliders();
							return;
						}
						if (selectedHero.getIsDead())
						{
							shrinkHeroColliders();
							shrinkEnemyColliders();
							return;
						}
						// A skill waiting in skContainer is popped and cast on the released-on
						// hero, with isPop true; otherwise the healer starts an ordinary heal.
						if (selectedHero.skContainer.length > 0)
						{
							SkillManager.isPop = true;
							object obj = selectedHero.skContainer.Pop();
							if (!(obj is string))
							{
								obj = RuntimeServices.Coerce(obj, typeof(string));
							}
							skillManager.callSkill((string)obj, (UnityScript.Lang.Array)new GameObject[3]
							{
								base.gameObject,
								skHero.gameObject,
								outHit.transform.gameObject
							});
						}
						else
						{
							if (TutorialBattleBg.getIsTutorial())
							{
								return;
							}
							(selectedHero as Healer).startHeal(outHit.transform.gameObject);
						}
					}
				}
				else if (outHit.transform.tag == "Enemy")
				{
					// Releasing on an enemy needs a hero that targets "Enemy". The target is set
					// before the death check, and a living hero either casts its queued skill on
					// the enemy or walks to it.
					if (selectedHero.getTargetTagType() != "Enemy")
					{
						shrinkHeroColliders();
						shrinkEnemyColliders();
						return;
					}
					selectedHero.setTarget(outHit.transform.gameObject);
					GameObject gameObject = outHit.transform.gameObject;
					if (selectedHero.getIsDead())
					{
						shrinkHeroColliders();
						shrinkEnemyColliders();
						return;
					}
					skHero = selectedHero;
					changeSkillDisplay();
					skHero.showLightCircel();
					if (selectedHero.skContainer.length > 0)
					{
						SkillManager.isPop = true;
						object obj2 = selectedHero.skContainer.Pop();
						if (!(obj2 is string))
						{
							obj2 = RuntimeServices.Coerce(obj2, typeof(string));
						}
						skillManager.callSkill((string)obj2, (UnityScript.Lang.Array)new GameObject[3]
						{
							base.gameObject,
							skHero.gameObject,
							gameObject
						});
					}
					else
					{
						selectedHero.moveToTarget(gameObject);
					}
				}
				else if (outHit.transform.tag == "Background")
				{
					if (selectedHero.getIsDead())
					{
						shrinkHeroColliders();
						shrinkEnemyColliders();
						return;
					}
					selectedHero.setTarget(null);
					selectedHero.move(vector);
					skHero = selectedHero;
					changeSkillDisplay();
					skHero.showLightCircel();
				}
				else
				{
					if (selectedHero.getIsDead())
					{
						shrinkHeroColliders();
						shrinkEnemyColliders();
						return;
					}
					// Any other tag moves the hero to movePosition, the clamped end of the line
					// last drawn.
					selectedHero.setTarget(null);
					selectedHero.move(movePosition);
					skHero = selectedHero;
					changeSkillDisplay();
					skHero.showLightCircel();
				}
			}
			else
			{
				Debug.Log("not hit");
			}
			// Ends every path that reaches a raycast, so colliders enlarged during the drag return
			// to their normal size.
			shrinkHeroColliders();
			shrinkEnemyColliders();
		}
	}

	public virtual void changeSkillDisplay()
	{
		if (!(skHero != null))
		{
			return;
		}
		SkillIcon skillIcon = (SkillIcon)skIcon1.GetComponent("SkillIcon");
		SkillIcon skillIcon2 = (SkillIcon)skIcon2.GetComponent("SkillIcon");
		// A frozen hero's icons become unclickable and keep their old skills.
		if (skHero.getIsFreeze())
		{
			skillIcon.clk = false;
			skillIcon2.clk = false;
		}
		else
		{
			Message msg = new Message(MsgCenter.SKILL_CD_UPDATE, this);
			// Resets the shared CD counter to 0 before SKILL_CD_UPDATE is sent. Icon 1 is built
			// from skill 0 and wired by method name to skillSlotHandler1.
			HUDItemIconCCD.skillCDNum = 0;
			if (!skIcon1.renderer.enabled || !skIcon2.renderer.enabled)
			{
				skIcon1.renderer.enabled = true;
				skIcon2.renderer.enabled = true;
			}
			ArrayList skillList = skHero.getSkillList();
			skillIcon2.clk = true;
			skillIcon.clk = true;
			object obj = skillList[0];
			if (!(obj is SkillData))
			{
				obj = RuntimeServices.Coerce(obj, typeof(SkillData));
			}
			skillIcon.buildSkill((SkillData)obj);
			skillIcon.clickHandler(this, "skillSlotHandler1");
			// A one-skill hero hides the second icon object entirely; the next two-skill hero turns
			// it back on.
			if (skillList.Count == 1)
			{
				skIcon2.renderer.enabled = false;
				skillIcon2.gameObject.SetActiveRecursively(false);
				MsgCenter.instance.dispatch(msg);
			}
			else
			{
				skillIcon2.gameObject.SetActiveRecursively(true);
				object obj2 = skillList[1];
				if (!(obj2 is SkillData))
				{
					obj2 = RuntimeServices.Coerce(obj2, typeof(SkillData));
				}
				skillIcon2.buildSkill((SkillData)obj2);
				skillIcon2.clickHandler(this, "skillSlotHandler2");
				MsgCenter.instance.dispatch(msg);
			}
		}
	}

	public virtual void drawLineInit()
	{
		// Adds the one LineRenderer all drag methods draw with: two vertices, green, width 180.
		mLine = (LineRenderer)base.gameObject.AddComponent(typeof(LineRenderer));
		mLine.SetWidth(180f, 180f);
		mLine.SetColors(Color.green, Color.green);
		mLine.SetVertexCount(2);
		mLine.material = aMaterial;
	}

	public virtual void drawLineStart(Vector3 startVc3)
	{
		// Both vertices sit on the start point, so the line has zero length until the first move.
		// Stopping the circle's tween keeps a running collapse from overriding the 0.8 scale.
		mLine.SetWidth(180f, 180f);
		mLine.SetPosition(0, startVc3);
		mLine.SetPosition(1, startVc3);
		iTween.Stop(sCircel);
		sCircel.transform.position = startVc3;
		sCircel.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		mLine.enabled = true;
	}

	public virtual void drawLineMove(Vector3 startVc3, Vector3 endVc3)
	{
		mLine.enabled = true;
		BoxCollider boxCollider;
		if (TutorialBattleBg.getIsTutorial())
		{
			boxCollider = (BoxCollider)base.gameObject.GetComponent("BoxCollider");
		}
		else
		{
			boxCollider = (BoxCollider)bgCollider.GetComponent("BoxCollider");
		}
		Vector3 min = boxCollider.bounds.min;
		Vector3 max = boxCollider.bounds.max;
		Rect rect;
		// Allowed area is the field bounds inset by 60 on every side, or, on GData.isiPhone5, by
		// 60 at the top and bottom only.
		rect = ((!GData.isiPhone5) ? new Rect(min.x + 60f, min.y + 60f, max.x - min.x - 120f, max.y - min.y - 120f) : new Rect(min.x, min.y + 60f, max.x - min.x, max.y - min.y - 120f));
		Vector2 point = new Vector2(endVc3.x, endVc3.y);
		// A point outside the rect is clamped only if it is also beyond the bounds and on the far
		// side of 0. Example: with bounds x from -800 to 800, x 900 becomes 798, while x 770 lies
		// in the margin and stays.
		if (!rect.Contains(point))
		{
			if (!(endVc3.x <= max.x) && !(endVc3.x <= 0f))
			{
				endVc3.x = max.x - 2f;
			}
			if (!(endVc3.x >= min.x) && !(endVc3.x >= 0f))
			{
				endVc3.x = min.x + 2f;
			}
			if (!(endVc3.y <= max.y) && !(endVc3.y <= 0f))
			{
				endVc3.y = max.y - 60f;
			}
			if (!(endVc3.y >= min.y) && !(endVc3.y >= 0f))
			{
				endVc3.y = min.y + 60f;
			}
		}
		// Saved so fingerUpHandler can move the hero to this end point when the release hits an
		// untagged object.
		movePosition = endVc3;
		mLine.SetPosition(0, startVc3);
		mLine.SetPosition(1, endVc3);
		sCircel.transform.position = endVc3;
	}

	public virtual void drawLineEnd()
	{
		if ((bool)mLine)
		{
			// Zero width hides the line at once while the circle collapses to scale 0 over 0.5 s.
			// The mLine and sCircel checks let this run after either is gone.
			mLine.SetWidth(0f, 0f);
		}
		if ((bool)sCircel)
		{
			iTween.ScaleTo(sCircel, new Hash
			{
				{
					"scale",
					new Vector3(0f, 0f, 0f)
				},
				{
					"time",
					0.5f
				},
				{
					"easetype",
					"linear"
				}
			});
		}
		if ((bool)mLine)
		{
			mLine.enabled = false;
		}
	}

	public virtual void OnApplicationPause(bool pause)
	{
		drawLineEnd();
	}

	public virtual void onHideDrawLine(Message msg)
	{
		drawLineEnd();
	}

	public virtual Hero isTapHero(Vector3 vc3)
	{
		// Returns the first hero in table order whose 2D rectangle contains the point, or null if
		// none does.
		foreach (DictionaryEntry entry in HeroMgr.heroHash)
		{
			object value = entry.Value;
			if (!(value is Hero))
			{
				value = RuntimeServices.Coerce(value, typeof(Hero));
			}
			Hero hero = (Hero)value;
			Rect rect = GData.get2DRect(hero.gameObject);
			if (rect.Contains(vc3))
			{
				return hero;
			}
		}
		return null;
	}

	public virtual void clearAllCD()
	{
		// Does nothing unless the user has clear-CD uses. Otherwise it resets up to the first two
		// battle skills of skHero, which must be set.
		if (UserInfo.instance.getClearCD() <= 0)
		{
			return;
		}
		if ((skHero.data as HeroData).skillListBattle.Count > 0)
		{
			object obj = (skHero.data as HeroData).skillListBattle[0];
			if (!(obj is SkillData))
			{
				obj = RuntimeServices.Coerce(obj, typeof(SkillData));
			}
			SkillData skillData = (SkillData)obj;
			skillData.reset();
		}
		if ((skHero.data as HeroData).skillListBattle.Count > 1)
		{
			object obj2 = (skHero.data as HeroData).skillListBattle[1];
			if (!(obj2 is SkillData))
			{
				obj2 = RuntimeServices.Coerce(obj2, typeof(SkillData));
			}
			SkillData skillData2 = (SkillData)obj2;
			skillData2.reset();
		}
		Message msg = new Message(MsgCenter.CONSUME_ITEM_CLEARCD, this);
		MsgCenter.instance.dispatch(msg);
		AchievementManager.incrAchievement("10MANA_USED");
	}

	public virtual void OnDestroy()
	{
		// Cleared so getPointInScreen and drawLineMove never read this object's collider once it
		// is destroyed.
		bgCollider = null;
		MsgCenter.instance.removeListener(MsgCenter.FALL_DOWN, new CompilerGenerated.MessageCallable(this.heroFallDown));
		MsgCenter.instance.removeListener(MsgCenter.LEVEL_VICTORY, new CompilerGenerated.MessageCallable(this.onHideDrawLine));
	}

	public virtual void heroFallDown(Message msg)
	{
		object sender = msg.sender;
		if (!(sender is Character))
		{
			sender = RuntimeServices.Coerce(sender, typeof(Character));
		}
		Character character = (Character)sender;
		// Matches by hero type, not by instance. When the fallen hero shares skHero's type, the
		// icons are hidden and cleared; skHero itself stays set.
		if ((bool)skHero && skHero.data.type == character.data.type)
		{
			character.cancelHighLight();
			skIcon1.renderer.enabled = false;
			skIcon2.renderer.enabled = false;
			SkillIcon skillIcon = (SkillIcon)skIcon1.GetComponent("SkillIcon");
			skillIcon.clearData();
			SkillIcon skillIcon2 = (SkillIcon)skIcon2.GetComponent("SkillIcon");
			skillIcon2.clearData();
		}
	}

	public virtual Hero getSelectHero()
	{
		return selectedHero;
	}

	public virtual void setSelectHeroIsNull()
	{
		// Clears skHero together with selectedHero, but only while a hero is grabbed.
		if (selectedHero != null)
		{
			skHero = null;
			selectedHero = null;
		}
	}
}
