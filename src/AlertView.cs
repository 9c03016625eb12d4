/*
 * Shows an alert with OK, Yes and No buttons. Start wires each button to a close method here by
 * name and places the view in front of the main camera. Each close method runs its stored callback
 * once, clears it and destroys the object, and OnDestroy decrements the shared Alert.count.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class AlertView : MonoBehaviour
{
	public UIButton okBtn;

	public UIButton yesBtn;

	public UIButton noBtn;

	public SpriteText infoTxt;

	public ICallable yesHandler;

	public ICallable noHandler;

	public ICallable okHandler;

	public int count;

	private bool isQuit;

	public virtual void Start()
	{
		okBtn.scriptWithMethodToInvoke = this;
		okBtn.methodToInvoke = "destroyThis";
		yesBtn.scriptWithMethodToInvoke = this;
		yesBtn.methodToInvoke = "destroyByYes";
		noBtn.scriptWithMethodToInvoke = this;
		noBtn.methodToInvoke = "destroyByNo";
		// Depth is camera z plus 10, then lowered by 0.2 per count. For example, a camera at -10
		// with count 2 gives z -0.4, so alerts with different counts sit at distinct depths.
		float num = Camera.mainCamera.transform.position.z + 10f;
		Vector3 position = base.transform.position;
		position.z = num;
		base.transform.position = position;
		float z = base.transform.position.z - count * 0.2f;
		Vector3 position2 = base.transform.position;
		position2.z = z;
		base.transform.position = position2;
		if (GotoProxy.getSceneName() == GotoProxy.COMBINED_ARMORY)
		{
			setCharacterSpacing(0.85f);
			setLineSpacing(2f);
		}
	}

	public virtual void destroyByYes()
	{
		if (yesHandler != null)
		{
			yesHandler.Call(new object[0]);
		}
		// Cleared after the call so this view cannot run the callback again.
		yesHandler = null;
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public virtual void destroyByNo()
	{
		if (noHandler != null)
		{
			noHandler.Call(new object[0]);
		}
		noHandler = null;
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public virtual void destroyThis()
	{
		if (okHandler != null)
		{
			okHandler.Call(new object[0]);
		}
		okHandler = null;
		UnityEngine.Object.Destroy(base.gameObject);
		// Set by setOnClose, after which the OK button also quits the application.
		if (isQuit)
		{
			Application.Quit();
		}
	}

	public virtual void setCharacterSpacing(float spacing)
	{
		infoTxt.CharacterSpacing = spacing;
	}

	public virtual void setLineSpacing(float spacing)
	{
		infoTxt.lineSpacing = spacing;
	}

	public virtual void OnDestroy()
	{
		Alert.count--;
	}

	public virtual void setOnClose()
	{
		isQuit = true;
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
