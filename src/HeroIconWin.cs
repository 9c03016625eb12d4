/*
 * Shows one hero icon: the PackedSprite on the same object, found in Awake, plays the animation
 * named by the hero type, and lvLabel shows the level.
 */
using UnityEngine;

[System.Serializable]
public class HeroIconWin : MonoBehaviour
{
	public  SpriteText lvLabel;
    PackedSprite heroSpt;

    public virtual void Awake()
    {
        heroSpt = (PackedSprite)gameObject.GetComponent("PackedSprite");
    }
	public virtual void  Start ()
	{
		
	}
	
	public virtual void  Update ()
	{
		
	}

    public virtual void showHero(string heroType, int heroLv)
    {
        heroSpt.Hide(false);
        lvLabel.Hide(false);
        heroSpt.DoAnim(heroType);
        lvLabel.Text = "Lv"+heroLv;

    }

    public virtual void hide()
    {
        heroSpt.Hide(true);
        lvLabel.Hide(true);
    }
}
