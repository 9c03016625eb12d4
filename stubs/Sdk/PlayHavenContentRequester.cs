// Stand-in for the PlayHaven SDK's content requester: logs the request, no network.
using UnityEngine;

public class PlayHavenContentRequester : MonoBehaviour
{
	public void Request()
	{
		Debug.Log("PlayHaven: content request from " + name);
	}
}
