/*
 * Static helpers that open a dialog from the widgets/AlertView prefab, set its message and choose
 * which buttons stay visible from the handlers given. The message-only forms hide yes and no, so
 * only ok remains, while the yes/no forms hide ok. Action overloads wrap each delegate in a
 * Callback and forward to the ICallable forms.
 */
using System;
using UnityEngine;

[Serializable]
public class Alert
{
	[NonSerialized]
	public static int count = 0;

	public static void show(string info)
	{
		AlertView view = createAlertView();
		view.infoTxt.Text = info;
		view.yesBtn.Hide(true);
		view.noBtn.Hide(true);
	}

	/// <summary>
	/// Same as the info-only alert, plus setOnClose on the view when isQuit is set.
	/// </summary>
	public static void show(string info, bool isQuit)
	{
		AlertView view = createAlertView();
		view.infoTxt.Text = info;
		view.yesBtn.Hide(true);
		view.noBtn.Hide(true);
		if (isQuit)
			view.setOnClose();
	}

	public static void show(string info, Boo.Lang.ICallable okHandler, int type)
	{
		AlertView view = createAlertView();
		view.infoTxt.Text = info;
		// The int argument is not read here; only the ok handler is stored and yes and no are
		// hidden.
		view.okHandler = okHandler;
		view.yesBtn.Hide(true);
		view.noBtn.Hide(true);
	}

	public static void show(string info, Boo.Lang.ICallable yesHandler)
	{
		AlertView view = createAlertView();
		view.infoTxt.Text = info;
		view.yesHandler = yesHandler;
		view.okBtn.Hide(true);
	}

	public static void show(string info, Boo.Lang.ICallable yesHandler, Boo.Lang.ICallable noHandler)
	{
		AlertView view = createAlertView();
		view.infoTxt.Text = info;
		view.yesHandler = yesHandler;
		view.noHandler = noHandler;
		view.okBtn.Hide(true);
	}

	public static void show(string info, Action yesHandler, Action noHandler)
	{
		show(info, new Callback(yesHandler), new Callback(noHandler));
	}

	public static void show(string info, Action okHandler, int type)
	{
		show(info, new Callback(okHandler), type);
	}

	private static AlertView createAlertView()
	{
		// Every call instantiates a fresh prefab copy.
		GameObject viewObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("widgets/AlertView"));
		AlertView view = (AlertView)viewObject.GetComponent("AlertView");
		view.count = count;
		count++;
		return view;
	}
}
