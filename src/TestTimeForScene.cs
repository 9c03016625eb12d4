/*
 * Scene MonoBehaviour with Unity lifecycle methods and a static tap hook.
 */
using UnityEngine;

[System.Serializable]
public class TestTimeForScene : MonoBehaviour
{
	public void Awake()
	{
	}

	public void Start()
	{
	}

	public static void TapBtn(string btn)
	{
	}

	public void Update()
	{
	}
}
