/*
 * Creates one shared manager on first use. Each createAlert clones the prefab, adds a fresh
 * PlaneAlert and initialises it, so the prefab needs a PlaneView for init to wire.
 */
using UnityEngine;

/// <summary>
/// Builds the planet alerts from the "widgets/PlaneView" prefab.
/// </summary>
[System.Serializable]
public class PlaneAlertManager
{
	private static PlaneAlertManager instance;

	public static PlaneAlertManager getInstance() {
		if (instance == null)
			instance = new PlaneAlertManager();
		return instance;
	}

	public virtual PlaneAlert createAlert(int mode, CompilerGenerated.HandlerCallable okHandler) {
		GameObject viewObject = (GameObject)Object.Instantiate(Resources.Load("widgets/PlaneView"));
		PlaneAlert alert = (PlaneAlert)viewObject.AddComponent(typeof(PlaneAlert));
		alert.init(mode, okHandler);
		return alert;
	}
}
