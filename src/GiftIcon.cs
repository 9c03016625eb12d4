/*
 * Coroutine that requests the large picture for a gift's fb id from the Graph API and prints
 * either the error or the texture.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class GiftIcon : MonoBehaviour
{
	public IEnumerator init(GiftData giftD) {
		string fb_id;
		fb_id = giftD.getFbID();
		// An empty id skips the request entirely.
		if (!(fb_id.Length < 1)) {
			WWW www;
			www = new WWW(("https://graph.facebook.com/" + fb_id) + "/picture?type=large");
			yield return www;
			if (!string.IsNullOrEmpty(www.error)) {
				print(www.error);
			}  else {
				if (!www.text.Contains("GIF")) {
					print(www.texture);
				}
			}
		}
	}
	
	public void Start() {
	}
	
	public void Update() {
	}
	
	public void Main() {
	}
}
