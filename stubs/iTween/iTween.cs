// Stand-in for iTween (tween library): MoveTo (position | x | y | z, islocal), ScaleTo (scale) and
// ValueTo (from, to, onupdate) tween evenly over "time" seconds (1 by default) of game time and
// end exactly on the target; onupdate is sent by name with the value each frame. Stop ends the
// object's tweens.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Scale, Value }

	Kind kind;
	bool isLocal;
	Vector3 from, to;
	float fromValue, toValue, duration = 1, elapsed;
	string onUpdate;
	bool stopped;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Move, args);
		tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.from = tween.isLocal ? target.transform.localPosition : target.transform.position;
		tween.to = args.ContainsKey("position") ? (Vector3)args["position"] : tween.from;
		if (args.ContainsKey("x")) tween.to.x = Number(args["x"]);
		if (args.ContainsKey("y")) tween.to.y = Number(args["y"]);
		if (args.ContainsKey("z")) tween.to.z = Number(args["z"]);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Scale, args);
		tween.from = target.transform.localScale;
		tween.to = (Vector3)args["scale"];
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Value, args);
		tween.fromValue = Number(args["from"]);
		tween.toValue = Number(args["to"]);
		tween.onUpdate = (string)args["onupdate"];
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.stopped = true;
			Destroy(tween);
		}
	}

	static iTween Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		// Keys other than those read here, such as delay, easetype and oncomplete, are ignored in
		// this stub, unlike iTween, which waits out the delay, eases the tween and sends
		// oncomplete at the end.
		if (args.ContainsKey("time")) tween.duration = Number(args["time"]);
		return tween;
	}

	static float Number(object value) { return Convert.ToSingle(value); }

	void Update()
	{
		if (stopped) return;
		elapsed += Time.deltaTime;
		float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		switch (kind)
		{
		case Kind.Move:
			if (isLocal) transform.localPosition = Vector3.Lerp(from, to, t);
			else transform.position = Vector3.Lerp(from, to, t);
			break;
		case Kind.Scale:
			transform.localScale = Vector3.Lerp(from, to, t);
			break;
		case Kind.Value:
			gameObject.SendMessage(onUpdate, fromValue + (toValue - fromValue) * t, SendMessageOptions.DontRequireReceiver);
			break;
		}
		if (t >= 1)
		{
			stopped = true;
			Destroy(this);
		}
	}
}
