// Stands in for the iTween animation plug-in. A stand-in written for this project: MoveTo, RotateTo
// and RotateBy add an iTween component to the target that moves or turns it frame by frame over
// "time" seconds, honouring "x"/"y"/"z" (RotateBy: whole turns), "islocal", "easetype" and
// "looptype" (none, loop, pingPong); each time a leg ends the "oncomplete" message is sent. Keys are
// matched without regard to case.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInSine,
		easeOutSine
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	private enum Kind
	{
		MoveTo,
		RotateTo,
		RotateBy
	}

	private Kind kind;
	private Hashtable args;
	private bool isLocal;
	private float time = 1f;
	private EaseType easeType = EaseType.linear;
	private LoopType loopType = LoopType.none;
	private bool begun;
	private float elapsed;
	private bool reversed;
	private Vector3 start;
	private Vector3 end;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[(string)args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.MoveTo, args);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.RotateTo, args);
	}

	public static void RotateBy(GameObject target, Hashtable args)
	{
		Launch(target, Kind.RotateBy, args);
	}

	/// <summary>
	/// Stops and removes every tween running on the target.
	/// </summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
			Destroy(tween);
		}
	}

	private static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		// Copied so that later changes by the caller don't reach the tween and keys ignore case.
		Hashtable copy = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in args)
		{
			copy[e.Key.ToString()] = e.Value;
		}
		args = copy;
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.isLocal = args.Contains("islocal") && Convert.ToBoolean(args["islocal"]);
		if (args.Contains("time"))
		{
			tween.time = Convert.ToSingle(args["time"]);
		}
		if (args.Contains("easetype"))
		{
			tween.easeType = ParseEnum(args["easetype"], EaseType.linear);
		}
		if (args.Contains("looptype"))
		{
			tween.loopType = ParseEnum(args["looptype"], LoopType.none);
		}
	}

	private static T ParseEnum<T>(object value, T fallback) where T : struct
	{
		if (value is T)
		{
			return (T)value;
		}
		T parsed;
		return Enum.TryParse<T>(Convert.ToString(value), true, out parsed) ? parsed : fallback;
	}

	private void Update()
	{
		if (!begun)
		{
			Begin();
		}
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(reversed ? 1f - Ease(t) : Ease(t));
		if (t < 1f)
		{
			return;
		}
		switch (loopType)
		{
			case LoopType.loop:
				elapsed = 0f;
				break;
			case LoopType.pingPong:
				elapsed = 0f;
				reversed = !reversed;
				break;
			default:
				enabled = false;
				Destroy(this);
				break;
		}
		SendComplete();
	}

	private void Begin()
	{
		begun = true;
		if (kind == Kind.MoveTo)
		{
			start = isLocal ? transform.localPosition : transform.position;
			end = Target(start);
		}
		else
		{
			start = isLocal ? transform.localEulerAngles : transform.eulerAngles;
			if (kind == Kind.RotateTo)
			{
				Vector3 to = Target(start);
				end = new Vector3(start.x + Mathf.DeltaAngle(start.x, to.x), start.y + Mathf.DeltaAngle(start.y, to.y), start.z + Mathf.DeltaAngle(start.z, to.z));
			}
			else
			{
				end = start + Target(Vector3.zero) * 360f;
			}
		}
	}

	/// <summary>
	/// The current value with any "x"/"y"/"z" given in its place.
	/// </summary>
	private Vector3 Target(Vector3 current)
	{
		Vector3 value = current;
		if (args.Contains("x"))
		{
			value.x = Convert.ToSingle(args["x"]);
		}
		if (args.Contains("y"))
		{
			value.y = Convert.ToSingle(args["y"]);
		}
		if (args.Contains("z"))
		{
			value.z = Convert.ToSingle(args["z"]);
		}
		return value;
	}

	private float Ease(float t)
	{
		switch (easeType)
		{
			case EaseType.easeInSine:
				return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case EaseType.easeOutSine:
				return Mathf.Sin(t * Mathf.PI / 2f);
			default:
				return t;
		}
	}

	private void Apply(float e)
	{
		Vector3 value = Vector3.LerpUnclamped(start, end, e);
		if (kind == Kind.MoveTo)
		{
			if (isLocal)
			{
				transform.localPosition = value;
			}
			else
			{
				transform.position = value;
			}
		}
		else if (isLocal)
		{
			transform.localEulerAngles = value;
		}
		else
		{
			transform.eulerAngles = value;
		}
	}

	private void SendComplete()
	{
		if (!args.Contains("oncomplete"))
		{
			return;
		}
		gameObject.SendMessage(Convert.ToString(args["oncomplete"]));
	}
}
