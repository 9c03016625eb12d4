/*
 * Serializable holder grouping one hero's body, armor, pet, two trinkets, weapon and name label.
 */
using UnityEngine;

[System.Serializable]
public class HeroBodys {
	public GameObject heroBody;
	public GameObject armosr;
	public GameObject pet;
	public GameObject trinkets1;
	public GameObject trinkets2;
	public GameObject weapon;
	public SpriteText heroName;
	
	public HeroBodys() {
	}
}
