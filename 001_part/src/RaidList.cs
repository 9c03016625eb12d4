using System.Collections;
using UnityEngine;

[System.Serializable]
public class RaidList : MonoBehaviour
{
	public virtual void setRaidList(ArrayList list) {
	}
}
