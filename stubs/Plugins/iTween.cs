// Stand-in for the iTween plugin: each call puts a tween component on its target, which moves,
// rotates or shakes it frame by frame and sends onComplete when done.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Only some hash keys are read: time, islocal, easetype, oncompletetarget, onComplete, x and y.
/// Every other key is ignored, including z and delay. The real iTween also tweens z and honours a
/// delay.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuad, easeOutBack, easeOutExpo }

	enum Kind { Move, Rotate, Shake }
	Kind kind;
	Vector3 from, to, amount;
	bool local;
	float time, elapsed;
	EaseType ease = EaseType.easeOutExpo;
	GameObject completeTarget;
	string onComplete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	static iTween Add(GameObject target, Kind kind, float time)
	{
		iTween t = (iTween)target.AddComponent(typeof(iTween));
		t.kind = kind;
		t.time = time;
		t.from = target.transform.position;
		return t;
	}

	static iTween FromHash(GameObject target, Hashtable args)
	{
		iTween t = Add(target, Kind.Move, args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1);
		t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		if (args.ContainsKey("easetype")) t.ease = (EaseType)args["easetype"];
		t.completeTarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
		if (args.ContainsKey("onComplete")) t.onComplete = (string)args["onComplete"];
		t.from = t.local ? target.transform.localPosition : target.transform.position;
		t.to = t.from;
		return t;
	}

	static void Axes(Hashtable args, ref Vector3 v)
	{
		if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween t = FromHash(target, args);
		Axes(args, ref t.to);
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween t = FromHash(target, args);
		Axes(args, ref t.from);
		t.Apply(t.from);
	}

	public static void MoveFrom(GameObject target, Vector3 position, float time)
	{
		iTween t = Add(target, Kind.Move, time);
		t.to = t.from;
		t.from = position;
		t.Apply(position);
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		iTween t = FromHash(target, args);
		Vector3 by = new Vector3(0, 0, 0);
		Axes(args, ref by);
		t.to = t.from + target.transform.rotation * by;
	}

	public static void MoveBy(GameObject target, Vector3 amount, float time)
	{
		iTween t = Add(target, Kind.Move, time);
		t.to = t.from + target.transform.rotation * amount;
	}

	/// <summary>The amount is in whole turns on each axis.</summary>
	public static void RotateBy(GameObject target, Vector3 amount, float time)
	{
		iTween t = Add(target, Kind.Rotate, time);
		t.amount = amount * 360;
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		iTween t = Add(target, Kind.Shake, time);
		t.amount = amount;
	}

	public static void Stop(GameObject target)
	{
		foreach (Component c in target.GetComponentsInChildren(typeof(iTween), true))
			if (c.gameObject == target) { ((iTween)c).enabled = false; Destroy(c); }
	}

	void Apply(Vector3 p)
	{
		if (local) transform.localPosition = p; else transform.position = p;
	}

	float Eased(float p)
	{
		switch (ease)
		{
			case EaseType.linear: return p;
			case EaseType.easeOutQuad: return -p * (p - 2);
			case EaseType.easeOutBack: { float s = 1.70158f, q = p - 1; return q * q * ((s + 1) * q + s) + 1; }
			default: return p >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * p);
		}
	}

	public virtual void Update()
	{
		float before = elapsed;
		elapsed = Math.Min(elapsed + Time.deltaTime, time);
		float p = time <= 0 ? 1 : elapsed / time;
		if (kind == Kind.Move) Apply(from + (to - from) * Eased(p));
		else if (kind == Kind.Rotate)
		{
			float q = time <= 0 ? 1 : before / time;
			Vector3 step = amount * (Eased(p) - Eased(q));
			transform.Rotate(step);
		}
		else
		{
			Vector3 a = amount * (1 - p);
			// The shake moves only x and y, around the world position. The real ShakePosition also
			// shakes z and can work in local space.
			transform.position = from + new Vector3(UnityEngine.Random.Range(-a.x, a.x), UnityEngine.Random.Range(-a.y, a.y), 0);
			if (p >= 1) transform.position = from;
		}
		if (p < 1) return;
		enabled = false;
		Destroy(this);
		if (onComplete != null && completeTarget) completeTarget.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
	}
}
