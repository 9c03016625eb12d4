/*
 * Switches one scene between three panels (armory, skill, edit team) by toggling their root
 * objects, and records the visible panel in the static currentScene. Start opens the skill panel
 * while TutorialUI reports the skill tutorial as active, and the armory panel otherwise. OnDestroy
 * resets currentScene to the armory value, so a later load starts from that default. showHireHero
 * is static and enters this scene from elsewhere.
 */
using UnityEngine;

[System.Serializable]
public class CombinedArmoryManager : MonoBehaviour
{
    public static string heroToHire = "";
    public static string currentScene = ARMORY;
    public const string ARMORY = "A";
	public static string SKILL = "S";
	public static string EDITTEAM = "E";
    

    public GameObject armoryObjects;
    public GameObject skillObjects;
    public GameObject editTeamObjects;

    /// <summary>
    /// Stores heroType even when no hero matches. It scans heroDataList for the first entry of that
    /// type and fades into the combined armory scene only if that hero is not yet hired, stopping
    /// at the first match.
    /// </summary>
    public static void showHireHero(string heroType) {
        heroToHire = heroType;

        for(int i=0; i<UserInfo.heroDataList.length; i++){
            HeroData hd = (HeroData)UserInfo.heroDataList[i];

            if (heroType.Equals(hd.type)) {
                if (!hd.isHired) {
                    GotoProxy.fadeInScene(GotoProxy.COMBINED_ARMORY);
                }
                break;
            }
        }

    }

    public virtual void showArmory(bool shouldShow) {
        armoryObjects.SetActiveRecursively(shouldShow);
    }
	
    public virtual void showSkill(bool shouldShow) {
        skillObjects.SetActiveRecursively(shouldShow);
    }

    public virtual void showEditTeam(bool shouldShow) {
        editTeamObjects.SetActiveRecursively(shouldShow);
    }

    public virtual void toArmoryScene() {
        showArmory(true);
        showSkill(false);
        showEditTeam(false);
        currentScene = ARMORY;

        Resources.UnloadUnusedAssets();//free memory...
    }
	
    public virtual void toSkillScene() {
        showArmory(false);
        showSkill(true);
        showEditTeam(false);
        currentScene = SKILL;

        Resources.UnloadUnusedAssets();//free memory...
    }
    
    public virtual void toEditTeamScene() {
        showArmory(false);
        showSkill(false);
        showEditTeam(true);
        currentScene = EDITTEAM;

        Resources.UnloadUnusedAssets();//free memory...
    }

    public virtual void Start() {
        if (TutorialUI.instance.isInSkillTutorial()) {
            toSkillScene();
        }else {
            toArmoryScene();
        }
    }

    public virtual void Update() {

    }

    public virtual void OnDestroy() {
        currentScene = ARMORY;
    }
}
