/*
 * Unity component holding two skill objects; its Update and Main do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class SkillToggle : MonoBehaviour
{
	public GameObject firstSkill;
	public GameObject secondSkill;
	
	public virtual void Update ()
	{
	}
	
	public virtual void Main ()
	{
	}
}
