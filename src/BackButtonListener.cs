/*
 * Turns an Escape key release into a press of a virtual back button by calling that button's
 * configured method through Invoke.
 */
using System;
using UnityEngine;

[Serializable]
public class BackButtonListener : MonoBehaviour
{
	public UIButton virtualBackButton;

	public UIButton[] virtualBackButtons;

	private bool invoked;

	public virtual void Start()
	{
	}

	public virtual void resetInvoked()
	{
	}

	public virtual void Update()
	{
		if (!invoked && Input.GetKeyUp(KeyCode.Escape))
		{
			// A button qualifies only if it is present and active, with its control and collider
			// enabled. The single button takes priority over the array.
			if (virtualBackButton && virtualBackButton.gameObject.active && virtualBackButton.controlIsEnabled && virtualBackButton.gameObject.collider.enabled)
			{
				virtualBackButton.scriptWithMethodToInvoke.Invoke(virtualBackButton.methodToInvoke, 0f);
			}
			else if (virtualBackButtons != null)
			{
				int num = 0;
				// The first qualifying button in array order fires, and the loop then stops.
				for (num = 0; num < virtualBackButtons.Length; num++)
				{
					UIButton uIButton = virtualBackButtons[num];
					if (uIButton && uIButton.gameObject.active && uIButton.controlIsEnabled && uIButton.gameObject.collider.enabled)
					{
						uIButton.scriptWithMethodToInvoke.Invoke(uIButton.methodToInvoke, 0f);
						break;
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
