using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays a model's actions frame by frame for the length the animation files give them. Move
/// repeats; any other action stops on its last frame and tells the character it has ended.
/// </summary>
[Serializable]
public class PieceAnimation : MonoBehaviour
{
	// Frames a second where the animation files do not say.
	public static float FRAME_RATE = 30f;
	// Length of an action the animation files do not name (enemy models have no files).
	public static int DEFAULT_FRAMES = 30;

	public GameObject body;
	public GameObject head;
	public GameObject legL;
	public GameObject legR;

	// Part name -> part object, the keys the animations move.
	[NonSerialized]
	public Hashtable partList;

	// The key of this model's actions in AnimaFileMgr, a hero type.
	public string animaType;

	[NonSerialized]
	public Character character;

	private string animaName;
	private int frame;
	private int frameCount;
	private float fps;
	private float frameTime;
	private bool isPlaying;

	public virtual void Awake() {
		initPartData();
	}

	protected virtual void initPartData() {
		partList = new Hashtable();
		partList["head"] = head;
		partList["bodyUp"] = body;
		partList["legL"] = legL;
		partList["legR"] = legR;
	}

	public virtual void playAnima(string name) {
		animaName = name;
		frame = 0;
		frameTime = 0;
		frameCount = AnimaFileMgr.getActFrames(animaType, name);
		if (frameCount <= 0)
			frameCount = DEFAULT_FRAMES;
		fps = AnimaFileMgr.getFps(animaType);
		if (fps <= 0)
			fps = FRAME_RATE;
		isPlaying = true;
	}

	public virtual void pauseAnima() {
		isPlaying = false;
	}

	public virtual void Update() {
		if (!isPlaying)
			return;
		frameTime += Time.deltaTime * fps;
		while (isPlaying && frameTime >= 1) {
			frameTime -= 1;
			frame++;
			string name = animaName;
			if (character != null)
				character.animaFrame(name, frame, frameCount);
			// The character may have started another action on this frame.
			if (name != animaName || frame < frameCount)
				continue;
			if (name == Character.MOVE_ANIM) {
				frame = 0;
			}
			else {
				isPlaying = false;
				if (character != null)
					character.animaEnd(name);
			}
		}
	}
}
