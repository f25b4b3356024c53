// Replacement for the iTween plug-in, written from the game's calls: MoveTo and ScaleTo take the object's x, y
// and z ("islocal" is the same here, positions having no hierarchy) or scale to the given values over "time"
// seconds, a little each frame; ScaleFrom starts at the given values and returns to the object's own scale.
// A tween is a component of its object, so it runs only while the object is active; a new tween of the same
// kind replaces the one running.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool scale;
	Vector3 from;
	Vector3 to;
	float time;
	float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false, false);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, true, false);
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Launch(target, args, true, true);
	}

	static void Launch(GameObject target, Hashtable args, bool scale, bool reverse)
	{
		foreach (var running in target.components.OfType<iTween>().Where(t => t.enabled && t.scale == scale).ToArray())
		{
			running.enabled = false;
			Destroy(running);
		}
		var own = scale ? target.transform.localScale : target.transform.localPosition;
		var given = new Vector3(Value(args, "x", own.x), Value(args, "y", own.y), Value(args, "z", own.z));
		var tween = (iTween)target.AddComponent(typeof(iTween));
		tween.scale = scale;
		tween.from = reverse ? given : own;
		tween.to = reverse ? own : given;
		tween.time = Value(args, "time", 1);
		tween.Apply(tween.from);
	}

	static float Value(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	void Apply(Vector3 value)
	{
		if (scale) transform.localScale = value;
		else transform.localPosition = value;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float done = time > 0 ? Mathf.Clamp(elapsed / time, 0, 1) : 1;
		Apply(from + (to - from) * done);
		if (done >= 1)
		{
			enabled = false;
			Destroy(this);
		}
	}
}
