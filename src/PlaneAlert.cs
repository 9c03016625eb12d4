using UnityEngine;

/// <summary>
/// The alert of the planet map telling of a newly opened planet or difficulty. OK runs the handler,
/// which takes the player to that planet; both buttons close the alert.
/// </summary>
[System.Serializable]
public class PlaneAlert : MonoBehaviour {
	public static int MODE_ICE = 1;
	public static int MODE_TECH = 2;
	public static int MODE_ASTEROID = 3;
	public static int MODE_NOVE = 4;
	public static int MODE_SUPER = 5;

	[System.NonSerialized]
	public int mode;
	[System.NonSerialized]
	public CompilerGenerated.HandlerCallable okHandler;

	public virtual void init(int mode, CompilerGenerated.HandlerCallable okHandler) {
		this.mode = mode;
		this.okHandler = okHandler;
		PlaneView view = (PlaneView)GetComponent(typeof(PlaneView));
		view.infoTxt.Text = getInfo();
		view.okBtn.scriptWithMethodToInvoke = this;
		view.okBtn.methodToInvoke = "ok";
		view.closeBtn.scriptWithMethodToInvoke = this;
		view.closeBtn.methodToInvoke = "close";
	}

	private string getInfo() {
		if (mode == MODE_ICE)
			return "New planet unlocked: Horgoth!";
		if (mode == MODE_TECH)
			return "New planet unlocked: New Cefalon!";
		if (mode == MODE_ASTEROID)
			return "New planet unlocked: Persephia III!";
		if (mode == MODE_NOVE)
			return "Nova difficulty unlocked!";
		if (mode == MODE_SUPER)
			return "SuperNova difficulty unlocked!";
		return string.Empty;
	}

	public virtual void ok() {
		if (okHandler != null)
			okHandler.Call(new object[0]);
		close();
	}

	public virtual void close() {
		Destroy(gameObject);
	}
}
