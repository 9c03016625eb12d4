// Stand-in for iTween (the tweening library): linear moves and scales advanced each frame, then the oncomplete message.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static readonly List<iTween> running = new List<iTween>();
	Hashtable args;
	bool scale, started, pingPong, loop;
	Vector3 from, to;
	float time, delay, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false);
	}

	// Jumps to the given position at once, then moves back to where the object was.
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween tw = Launch(target, args, false);
		tw.to = target.transform.position;
		tw.from = tw.Target(tw.to);
		target.transform.position = tw.from;
		tw.started = true;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, true);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tw in running.ToArray())
			if (tw.gameObject == target)
				tw.End();
	}

	static iTween Launch(GameObject target, Hashtable args, bool scale)
	{
		foreach (iTween old in running.ToArray())
			if (old.gameObject == target && old.scale == scale)
				old.End();
		iTween tw = (iTween)target.AddComponent(typeof(iTween));
		tw.args = new Hashtable();
		foreach (DictionaryEntry e in args)
			tw.args[e.Key.ToString().ToLowerInvariant()] = e.Value;
		tw.scale = scale;
		tw.delay = tw.Number("delay", 0f);
		string lt = (tw.args["looptype"] ?? "none").ToString().ToLowerInvariant();
		tw.loop = lt == "loop";
		tw.pingPong = lt == "pingpong";
		running.Add(tw);
		return tw;
	}

	float Number(string key, float otherwise)
	{
		return args[key] == null ? otherwise : Convert.ToSingle(args[key]);
	}

	Vector3 Target(Vector3 now)
	{
		object whole = args[scale ? "scale" : "position"];
		if (whole is Vector3)
			return (Vector3)whole;
		return new Vector3(Number("x", now.x), Number("y", now.y), Number("z", now.z));
	}

	Vector3 Current
	{
		get { return scale ? transform.localScale : transform.position; }
		set
		{
			if (scale)
				transform.localScale = value;
			else
				transform.position = value;
		}
	}

	void Begin()
	{
		started = true;
		from = Current;
		to = Target(from);
	}

	void End()
	{
		running.Remove(this);
		Destroy(this);
	}

	public void OnDestroy()
	{
		running.Remove(this);
	}

	public void Update()
	{
		if (!running.Contains(this))
			return;
		if (delay > 0f)
		{
			delay -= Time.deltaTime;
			return;
		}
		if (!started)
			Begin();
		if (time == 0f)
			time = args["speed"] != null ? Vector3.Distance(from, to) / Number("speed", 1f) : Number("time", 1f);
		elapsed += Time.deltaTime;
		float p = time > 0f ? Math.Min(elapsed / time, 1f) : 1f;
		// Motion is linear, and the easetype argument is never read; iTween's own default easing
		// is easeOutExpo.
		Current = new Vector3(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p);
		if (p < 1f)
			return;
		elapsed = 0f;
		if (pingPong)
		{
			Vector3 back = from;
			from = to;
			to = back;
		}
		else if (loop)
			Current = from;
		else
			End();
		string message = args["oncomplete"] as string;
		if (message != null)
		{
			GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
			receiver.SendMessage(message, args["oncompleteparams"]);
		}
	}
}
