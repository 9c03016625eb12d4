/*
 * Sets GData.currentPlanet, then moves planet to x 1000 and map to x 0, keeping their y and z.
 */
using UnityEngine;

[System.Serializable]
public class SL : MonoBehaviour {
	public GameObject planet;
	public GameObject map;
	public RenderTexture rtex;
	
	public virtual void NextPlanet (){
		GData.currentPlanet = "Test Planet";
		float px=1000;
		Vector3 vec= planet.transform.position;
		vec.x = px;
		planet.transform.position = vec;
		px = 0;
		vec= map.transform.position;
		vec.x = px;
		map.transform.position = vec;
	}
}
