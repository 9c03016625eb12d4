using UnityEngine;

/// <summary>
/// The main menu's sign-in part.
/// </summary>
[System.Serializable]
public class InitHomeScreen : MonoBehaviour
{
	/// <summary>
	/// True on the first start on this device, until the tutorial has been entered.
	/// </summary>
	[System.NonSerialized]
	public static bool isNewUser = false;

	/// <summary>
	/// A player who registered on this device has a saved game id.
	/// </summary>
	public static bool isLoggedIn() {
		return PlayerPrefs.HasKey("gameID");
	}

	/// <summary>
	/// Opens the Facebook sign-in.
	/// </summary>
	public static void jumpToFBLogin() {
		facebookConnect.Login();
	}

	public void loginWithFB() {
		if (!facebookConnect.isSessionValid()) jumpToFBLogin();
	}
}
