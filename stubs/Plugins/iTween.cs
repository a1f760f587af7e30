/*
 * Stand-in for the iTween plugin, written from the game's calls: each tween is a component on
 * its target that, after its delay, fades the target's renderers, moves it from or to a
 * position, or turns it by an angle over its time (in real time when asked to ignore the time
 * scale, again and again when asked to loop). Hash builds the argument table.
 */
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum LoopType
	{
		none,
		loop
	}

	enum Kind
	{
		Fade,
		Move,
		Rotate
	}

	Kind kind;
	Hashtable args;
	float time;
	float delay;
	bool realTime;
	bool loop;
	float elapsed;
	bool begun;
	float fromAlpha;
	float toAlpha;
	bool local;
	Vector3 from;
	Vector3 to;
	float angle;
	float turned;
	float lastRealTime;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		Launch(target, Kind.Fade, Hash("alpha", alpha, "time", time));
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Move, args);
		tween.Begin();
		tween.Reverse();
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, args);
	}

	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Rotate, args);
	}

	static iTween Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.delay = Number(args, "delay", 0f);
		tween.realTime = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.loop = args.ContainsKey("looptype") && (LoopType)args["looptype"] == LoopType.loop;
		tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		// The z value is turned as plain degrees, unlike iTween's RotateBy, which multiplies it by
		// 360 as a share of a full turn.
		tween.angle = Number(args, "z", 0f);
		tween.time = args.ContainsKey("speed") ? Mathf.Abs(tween.angle) / Number(args, "speed", 1f) : Number(args, "time", 1f);
		tween.lastRealTime = Time.realtimeSinceStartup;
		return tween;
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;
	}

	Vector3 Position
	{
		get { return local ? transform.localPosition : transform.position; }
		set
		{
			if (local)
			{
				transform.localPosition = value;
			}
			else
			{
				transform.position = value;
			}
		}
	}

	void Begin()
	{
		begun = true;
		if (kind == Kind.Fade)
		{
			fromAlpha = renderer != null ? renderer.material.color.a : 1f;
			toAlpha = Number(args, "alpha", 1f);
		}
		if (kind == Kind.Move)
		{
			from = Position;
			to = new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
		}
	}

	void Reverse()
	{
		Vector3 target = from;
		from = to;
		to = target;
		Position = from;
	}

	void Update()
	{
		elapsed += realTime ? Time.realtimeSinceStartup - lastRealTime : Time.deltaTime;
		lastRealTime = Time.realtimeSinceStartup;
		float t = elapsed - delay;
		if (t < 0f)
		{
			return;
		}
		if (!begun)
		{
			Begin();
		}
		// Progress is linear in time and any easetype argument is ignored, unlike iTween, which
		// eases with easeOutExpo by default.
		float share = time > 0f ? Mathf.Clamp01(t / time) : 1f;
		Apply(share);
		if (share < 1f)
		{
			return;
		}
		if (loop)
		{
			elapsed = delay;
			turned = 0f;
			return;
		}
		Destroy(this);
	}

	void Apply(float share)
	{
		if (kind == Kind.Fade)
		{
			foreach (Renderer r in GetComponentsInChildren<Renderer>())
			{
				Color c = r.material.color;
				c.a = fromAlpha + (toAlpha - fromAlpha) * share;
				r.material.color = c;
			}
		}
		else if (kind == Kind.Move)
		{
			Position = Vector3.Lerp(from, to, share);
		}
		else
		{
			transform.Rotate(new Vector3(0f, 0f, angle * share - turned));
			turned = angle * share;
		}
	}
}
