// Stand-in for the sprite/UI kit's UIButton: a tap calls methodToInvoke on scriptWithMethodToInvoke.
using System;
using System.Reflection;
using UnityEngine;

public class UIButton : AutoSpriteBase
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public bool controlIsEnabled = true;

	// What a tap on the button does (driven by the start): when enabled and its collider takes hits, calls the named method, public or not.
	public virtual void Tap()
	{
		if (!controlIsEnabled || (collider != null && !collider.enabled) || scriptWithMethodToInvoke == null || string.IsNullOrEmpty(methodToInvoke))
			return;
		for (Type t = scriptWithMethodToInvoke.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(methodToInvoke, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m != null)
			{
				m.Invoke(scriptWithMethodToInvoke, null);
				return;
			}
		}
		Debug.LogWarning("UIButton " + name + ": no method " + methodToInvoke);
	}
}
