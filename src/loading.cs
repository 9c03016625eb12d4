/*
 * Spins its object around Vector3.back at 120 degrees per second, scaled by frame time.
 */
using UnityEngine;
[System.Serializable]
public class loading : MonoBehaviour
{
	public void Start() {
	}
	
	public void Update() {
		transform.Rotate(Vector3.back, (Time.deltaTime * 120));
	}
	
	public void Main() {
	}
}
