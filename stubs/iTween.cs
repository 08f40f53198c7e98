// Working replacement for iTween, which no registry serves: written from the game's calls, with only
// those members. Each tween is a component on its object, so it advances with the engine stand-in's
// frames, on active objects only. Every ease is linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { none, pingPong }

	private static readonly System.Random random = new System.Random();
	private string type;
	private Vector3 from, to;
	private float time, elapsed;
	private bool pingPong;
	private string onComplete;
	private GameObject onCompleteTarget;

	/// <summary>Pairs of key and value.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	/// <summary>Shakes the object about its place by up to x, y, z, dying down and back to its place.</summary>
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }
	/// <summary>The scale jumps by x, y, z and settles back.</summary>
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punch", args); }

	/// <summary>Ends every tween on the object where it stands, with no onComplete.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			Destroy(tween);
	}

	private bool moves => type == "move" || type == "shake";
	private bool relative => type == "shake" || type == "punch";

	private static void Launch(GameObject target, string type, Hashtable args)
	{
		foreach (iTween running in target.GetComponents<iTween>())
			if (running.type == type)
				Destroy(running);
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.from = tween.moves ? target.transform.position : target.transform.localScale;
		Vector3 rest = tween.relative ? new Vector3() : tween.from;
		tween.to = new Vector3(Get(args, "x", rest.x), Get(args, "y", rest.y), Get(args, "z", rest.z));
		tween.time = Get(args, "time", 1f);
		tween.pingPong = args["loopType"] is LoopType.pingPong;
		tween.onComplete = args["onComplete"] as string;
		tween.onCompleteTarget = args["onCompleteTarget"] as GameObject ?? target;
	}

	private static float Get(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		// A ping-pong loop goes 0 to 1 and back to 0 in twice the time, again and again.
		float t = pingPong ? 1f - Math.Abs(elapsed / time % 2f - 1f) : Math.Min(elapsed / time, 1f);
		bool done = !pingPong && t >= 1f;
		Vector3 value = from + (to - from) * t;
		if (type == "shake")
			value = from + new Vector3(to.x * Noise(), to.y * Noise(), to.z * Noise()) * (1f - t);
		if (type == "punch")
			value = from + to * (float)(Math.Sin(t * Math.PI * 3) * (1f - t));
		if (done)
			value = relative ? from : to;
		if (moves)
			transform.position = value;
		else
			transform.localScale = value;
		if (done)
		{
			Destroy(this);
			if (onComplete != null)
				onCompleteTarget.SendMessage(onComplete);
		}
	}

	private static float Noise()
	{
		return (float)(random.NextDouble() * 2 - 1);
	}
}
