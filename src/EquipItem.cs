/*
 * Unity component that passes its serialized equip record once, at Start, to the overridable
 * buildItem hook.
 */
using UnityEngine;
[System.Serializable]
public class EquipItem : MonoBehaviour
{
	public EquipData equipData;
	
	public Vector3 originalVc3;
	
	public void Awake(){
	}
	
	public void Start() {
		buildItem(equipData);
	}
	
	public virtual void buildItem(EquipData equipD) {
	}
	
	public void Update() {
	}
	
	public void Main() {
	}
}
