using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The menu over the pressed healer: one icon for each other living hero on the field. Releasing
/// the finger on an icon sends the healer to heal that hero.
/// </summary>
[Serializable]
public class HealMenu : MonoBehaviour
{
	public GameObject[] icons = new GameObject[0];
	// Shown over the hero the healer is sent to.
	public GameObject healMarkPrb;

	// True while the finger is over an icon.
	[NonSerialized]
	public bool selectIco;

	// icon -> the hero it stands for
	private Hashtable iconHero = new Hashtable();

	public virtual void Awake() {
		showIcons(false);
	}

	// Gives the icons to the heroes the healer can heal; they show on fingerDownHandler.
	public virtual void initIcons() {
		iconHero.Clear();
		int i = 0;
		foreach (Hero hero in new ArrayList(HeroMgr.heroHash.Values)) {
			if (hero == null || hero.isDead || hero.data.type == HeroData.HEALER || i >= icons.Length)
				continue;
			icons[i].renderer.material.mainTexture = Resources.Load("healIcons/" + hero.data.type) as Texture;
			iconHero[icons[i++]] = hero;
		}
		showIcons(false);
	}

	public virtual bool isAddHp(GameObject obj) {
		return iconHero.ContainsValue(obj.GetComponent(typeof(Hero)));
	}

	public virtual void fingerDownHandler(Vector3 pos) {
		selectIco = false;
		showIcons(true);
	}

	public virtual void fingerMoveHandler(Vector3 pos) {
		selectIco = selectIcon(pos) != null;
		glow(selectIcon(pos));
	}

	// True when the finger was released on an icon: the healer goes to that hero.
	public virtual bool fingerUpHandler(Vector3 pos) {
		GameObject icon = selectIcon(pos);
		Healer healer = HeroMgr.heroHash[HeroData.HEALER] as Healer;
		selectIco = false;
		showIcons(false);
		if (icon == null || healer == null)
			return false;
		GameObject hero = ((Hero)iconHero[icon]).gameObject;
		healer.startHeal(hero);
		Instantiate(healMarkPrb, hero.transform.position + new Vector3(0, 140, -10), transform.rotation);
		return true;
	}

	// The shown icon under the point, or null.
	public virtual GameObject selectIcon(Vector3 pos) {
		foreach (GameObject icon in iconHero.Keys) {
			if (icon.active && GData.get2DRect(icon).Contains(pos))
				return icon;
		}
		return null;
	}

	// Lights the icon of the hero of this type under the finger on the field.
	public virtual void glowIconByType(string type) {
		GameObject found = null;
		foreach (DictionaryEntry e in iconHero) {
			if (((Hero)e.Value).data.type == type)
				found = (GameObject)e.Key;
		}
		glow(found);
	}

	private void glow(GameObject lit) {
		foreach (GameObject icon in iconHero.Keys)
			icon.renderer.material.SetFloat("_GrayFactor", icon == lit ? 0 : 1);
	}

	private void showIcons(bool show) {
		foreach (GameObject icon in icons)
			icon.SetActiveRecursively(show && iconHero.ContainsKey(icon));
	}
}
