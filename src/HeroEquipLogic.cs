using UnityEngine;

[System.Serializable]
public class HeroEquipLogic : MonoBehaviour {
	// The first equipment item shown on this screen; the hire tutorial preselects it.
	public GameObject equip1;
}
