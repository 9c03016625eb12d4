using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shows, while a hero is dragged over a target, the icons of the hero and of the target
/// ("targetIcons/TYPE"). LOAD_TEXTURE_EVENT (data: a type) loads a type's icon ahead of use.
/// </summary>
[Serializable]
public class TargetIndicator : MonoBehaviour
{
	[NonSerialized]
	public static string LOAD_TEXTURE_EVENT = "LOAD_TEXTURE_EVENT";

	public GameObject heroIcon;
	public GameObject targetIcon;

	private Hashtable textures = new Hashtable();

	public virtual void Awake() {
		MsgCenter.instance.addListener(LOAD_TEXTURE_EVENT, onLoadTexture);
		hide();
	}

	public virtual void OnDestroy() {
		MsgCenter.instance.removeListener(LOAD_TEXTURE_EVENT, onLoadTexture);
	}

	public virtual void onLoadTexture(Message msg) {
		getTexture((string)msg.data);
	}

	private Texture getTexture(string type) {
		if (!textures.ContainsKey(type))
			textures[type] = Resources.Load("targetIcons/" + type) as Texture;
		return (Texture)textures[type];
	}

	public virtual void show(string heroType, string targetType) {
		heroIcon.renderer.material.mainTexture = getTexture(heroType);
		targetIcon.renderer.material.mainTexture = getTexture(targetType);
		heroIcon.SetActiveRecursively(true);
		targetIcon.SetActiveRecursively(true);
	}

	public virtual void hide() {
		heroIcon.SetActiveRecursively(false);
		targetIcon.SetActiveRecursively(false);
	}
}
