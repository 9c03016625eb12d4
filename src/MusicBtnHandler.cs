/*
 * Makes this object a mute toggle for background music (isBg true) or for sound effects. A touch
 * that begins on its collider flips the matching MusicManager mute flag, and the sprite plays
 * 'mute' or 'play' to match.
 */
using System;

[System.Serializable]
public class MusicBtnHandler : UnityEngine.MonoBehaviour
{
	private UnityEngine.RaycastHit outHit;

	private PackedSprite packedSpt;

	public bool isBg;

	public virtual void Start()
	{
		// Requires a PackedSprite on the same object.
		packedSpt = (PackedSprite)GetComponent(typeof(PackedSprite));
		this.changeState();
	}

	public virtual void changeState()
	{
		if (this.isBg)
		{
			if (MusicManager.isBgMute)
			{
				this.packedSpt.PlayAnim("mute");
			}
			else
			{
				this.packedSpt.PlayAnim("play");
			}
		}
		else if (MusicManager.isEffectMute)
		{
			this.packedSpt.PlayAnim("mute");
		}
		else
		{
			this.packedSpt.PlayAnim("play");
		}
	}

	/// <summary>
	/// Only the first touch is read, and only in its Began phase. changeState runs every frame, not
	/// just after a tap, so the sprite also follows mute changes made elsewhere.
	/// </summary>
	public virtual void Update()
	{
		if (UnityEngine.Input.touchCount > 0)
		{
			if (UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Began)
			{
				UnityEngine.Vector2 touchPos;
				touchPos = UnityEngine.Input.GetTouch(0).position;
				UnityEngine.Ray ray;
				ray = UnityEngine.Camera.main.ScreenPointToRay(touchPos);
				if (UnityEngine.Physics.Raycast(ray, out outHit))
				{
					if (outHit.transform.gameObject == gameObject)
					{
						if (this.isBg)
						{
							if (MusicManager.isBgMute)
							{
								MusicManager.cancelMuteBgMusic();
							}
							else
							{
								MusicManager.muteBgMusic();
							}
						}
						else if (MusicManager.isEffectMute)
						{
							MusicManager.cancelMuteEffectMusic();
						}
						else
						{
							MusicManager.muteEffectMusic();
						}
					}
				}
			}
		}
		this.changeState();
	}
}
