/*
 * Picks the background texture from difficultyManager.maxDifficulty: 1 loads the normal image, 2
 * loads the nova one, and 3 loads the nova one tinted through _Color; any other value leaves the
 * material as it is.
 */
using UnityEngine;

[System.Serializable]
public class difficultyBG : MonoBehaviour
{
    public virtual void  Start ()
    {
		int difficulty = difficultyManager.maxDifficulty;
		if (difficulty == 1) {
			gameObject.renderer.material.mainTexture = (Texture)Resources.Load("mainScreenBG/bg_normal");
		} else if (difficulty == 2) {
			gameObject.renderer.material.mainTexture = (Texture)Resources.Load("mainScreenBG/bg_nova");
		} else if (difficulty == 3) {
			gameObject.renderer.material.mainTexture = (Texture)Resources.Load("mainScreenBG/bg_nova");
			gameObject.renderer.material.SetColor("_Color", new Color32(255, 141, 240, 234));
		}
    }
    public virtual void  Update ()
    {
    }
}
