// Replacement of the iTween asset, written from its callers in src/: tweens run over game time
// (Time.deltaTime in Update), every ease is linear, callbacks are sent by name with SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	public enum LoopType { none, loop, pingPong }

	enum Kind { Value, Move, Scale, Rotate, Shake }

	static readonly System.Random random = new System.Random();

	Kind kind;
	Hashtable args;
	LoopType loop;
	bool local, begun, done;
	float time = -1, delay, elapsed;
	float[] from, to;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		// With an odd count the last key is dropped, whereas iTween's own Hash logs an error and
		// returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, false); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.Shake, false); }

	static void Launch(GameObject go, Hashtable source, Kind kind, bool reverse)
	{
		if (go == null)
			return;
		var args = new Hashtable();
		foreach (DictionaryEntry e in source)
			args[e.Key.ToString().ToLowerInvariant()] = e.Value;
		// A new move, scale, rotate or shake replaces the running one of its kind on the object.
		if (kind != Kind.Value)
			foreach (var t in go.GetComponents<iTween>())
				if (t.kind == kind && !t.done)
					t.Stop();
		var tween = go.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.local = args["islocal"] != null && Convert.ToBoolean(args["islocal"]);
		tween.delay = args["delay"] != null ? Convert.ToSingle(args["delay"]) : 0;
		// A loop type given as a string falls back to none here, whereas iTween also parses it by
		// name.
		tween.loop = args["looptype"] is LoopType ? (LoopType)args["looptype"] : LoopType.none;
		if (kind == Kind.Value)
		{
			tween.from = Floats(args["from"]);
			tween.to = Floats(args["to"]);
			tween.begun = true;
		}
		else if (reverse)
		{
			tween.to = tween.Current();
			tween.from = tween.Target(tween.to);
			tween.Apply(tween.from);
			tween.begun = true;
		}
	}

	void Update()
	{
		if (done)
			return;
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		if (!begun)
		{
			begun = true;
			from = Current();
			to = Target(from);
		}
		if (time < 0)
		{
			if (args["speed"] != null)
				time = Distance(kind == Kind.Shake ? new float[3] : from, to) / Convert.ToSingle(args["speed"]);
			else
				time = args["time"] != null ? Convert.ToSingle(args["time"]) : 1;
		}
		float t = time > 0 ? (elapsed - delay) / time : 1;
		if (loop == LoopType.none || time <= 0)
			done = t >= 1;
		if (done)
			t = 1;
		else if (loop == LoopType.loop)
			t = t % 1;
		else if (loop == LoopType.pingPong)
		{
			t = t % 2;
			if (t > 1)
				t = 2 - t;
		}
		object update = args["onupdateparams"];
		if (kind == Kind.Value)
			update = Box(Lerp(from, to, t));
		else if (kind == Kind.Shake)
		{
			var p = (float[])from.Clone();
			if (!done)
				for (int i = 0; i < 3; i++)
					p[i] += to[i] * (float)(random.NextDouble() * 2 - 1) * (1 - t);
			Apply(p);
		}
		else
			Apply(Lerp(from, to, t));
		Send("onupdate", update);
		if (done)
		{
			Send("oncomplete", args["oncompleteparams"]);
			Stop();
		}
	}

	void Stop()
	{
		done = true;
		Destroy(this);
	}

	void Send(string callback, object arg)
	{
		var name = args[callback] as string;
		if (name == null)
			return;
		var target = args[callback + "target"] as GameObject ?? gameObject;
		if (target != null)
			target.SendMessage(name, arg, SendMessageOptions.DontRequireReceiver);
	}

	float[] Current()
	{
		if (kind == Kind.Scale)
			return Floats(transform.localScale);
		if (kind == Kind.Rotate)
			return Floats((local ? transform.localRotation : transform.rotation).eulerAngles);
		return Floats(local ? transform.localPosition : transform.position);
	}

	// Move and Scale: the position or scale key, or x/y/z replacing parts of the current value;
	// Rotate: the amount (or x/y/z) added to the current angles; Shake: the amount along each axis.
	float[] Target(float[] current)
	{
		string key = kind == Kind.Move ? "position" : kind == Kind.Scale ? "scale" : "amount";
		bool add = kind == Kind.Rotate || kind == Kind.Shake;
		var r = kind == Kind.Shake ? new float[3] : (float[])current.Clone();
		if (args[key] is Vector3)
		{
			var v = Floats(args[key]);
			for (int i = 0; i < 3; i++)
				r[i] = add ? r[i] + v[i] : v[i];
			return r;
		}
		string[] axes = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
			if (args[axes[i]] != null)
				r[i] = (add ? r[i] : 0) + Convert.ToSingle(args[axes[i]]);
		return r;
	}

	void Apply(float[] v)
	{
		var p = new Vector3(v[0], v[1], v[2]);
		if (kind == Kind.Scale)
			transform.localScale = p;
		else if (kind == Kind.Rotate)
		{
			if (local)
				transform.localRotation = Quaternion.Euler(p);
			else
				transform.rotation = Quaternion.Euler(p);
		}
		else if (local)
			transform.localPosition = p;
		else
			transform.position = p;
	}

	// ValueTo hands onupdate a value of the type of from/to; any number comes as a float.
	object Box(float[] v)
	{
		if (args["from"] is Color)
			return new Color(v[0], v[1], v[2], v[3]);
		if (args["from"] is Vector3)
			return new Vector3(v[0], v[1], v[2]);
		return v[0];
	}

	static float[] Floats(object o)
	{
		if (o is Vector3)
		{
			var v = (Vector3)o;
			return new[] { v.x, v.y, v.z };
		}
		if (o is Color)
		{
			var c = (Color)o;
			return new[] { c.r, c.g, c.b, c.a };
		}
		return new[] { Convert.ToSingle(o) };
	}

	static float[] Lerp(float[] a, float[] b, float t)
	{
		var r = new float[a.Length];
		for (int i = 0; i < a.Length; i++)
			r[i] = a[i] + (b[i] - a[i]) * t;
		return r;
	}

	static float Distance(float[] a, float[] b)
	{
		double sum = 0;
		for (int i = 0; i < a.Length; i++)
			sum += (b[i] - a[i]) * (b[i] - a[i]);
		return (float)Math.Sqrt(sum);
	}
}
