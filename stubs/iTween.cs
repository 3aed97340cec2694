// Stand-in for the iTween animation library: a tween is a component on the tweened object that moves,
// scales, turns, fades or punches it over "time" after "delay" (linear easing for every EaseType),
// then sends "oncomplete" by name to "oncompletetarget" with "oncompleteparams".
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType {
		linear,
		easeInOutBounce,
		easeOutBack,
		easeInOutBack,
		easeOutExpo,
		easeInBack,
		easeOutElastic,
		easeInElastic,
		easeInQuint
	}

	public enum LoopType {
		loop
	}

	string kind;
	Hashtable args;
	float elapsed;
	bool began, stopped;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		// An odd count silently drops the last key here, whereas iTween logs an error and returns
		// null.
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punch", args); }

	static void Launch(GameObject target, string kind, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	float Number(string key, float otherwise) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	/// <summary>
	/// Only "x", "y" and "z" entries are read; a "position", "scale" or "rotation" Vector3 entry is
	/// ignored here, whereas iTween accepts it.
	/// </summary>
	Vector3 Axes(Vector3 start) {
		return new Vector3(Number("x", start.x), Number("y", start.y), Number("z", start.z));
	}

	bool local { get { return args.ContainsKey("islocal") && (bool)args["islocal"]; } }

	void Update() {
		if (stopped) {
			return;
		}
		elapsed += Time.deltaTime;
		// A "speed" entry is ignored here, unlike iTween, which works out the duration from it.
		float delay = Number("delay", 0), time = Number("time", 1);
		if (elapsed < delay) {
			return;
		}
		if (!began) {
			began = true;
			Begin();
		}
		float t = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
		Apply(t);
		if (t < 1) {
			return;
		}
		if (args.ContainsKey("looptype") && (LoopType)args["looptype"] == LoopType.loop) {
			elapsed = delay;
			return;
		}
		Stop();
		if (args.ContainsKey("oncomplete")) {
			GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			Engine.SendMessage(receiver, (string)args["oncomplete"], args["oncompleteparams"]);
		}
	}

	void Stop() {
		stopped = true;
		Destroy(this);
	}

	/// <summary>
	/// A tween that begins stops the older ones of its kind on the object; a stopped punch first gives
	/// the scale back.
	/// </summary>
	void Begin() {
		foreach (iTween old in gameObject.components.TakeWhile(c => c != this).OfType<iTween>()) {
			if (old.kind == kind && !old.stopped) {
				if (kind == "punch" && old.began) {
					transform.localScale = old.from;
				}
				old.Stop();
			}
		}
		switch (kind) {
		case "move":
			from = local ? transform.localPosition : transform.position;
			to = Axes(from);
			break;
		case "scale":
			from = transform.localScale;
			to = Axes(from);
			break;
		case "rotate":
			from = transform.eulerAngles;
			to = Axes(from);
			break;
		case "fade":
			Renderer renderer = gameObject.GetComponentInChildren<Renderer>();
			from.x = renderer == null ? 1 : renderer.material.color.a;
			to.x = Number("alpha", 0);
			break;
		case "punch":
			from = transform.localScale;
			to = Axes(Vector3.zero);
			break;
		}
	}

	void Apply(float t) {
		Vector3 now = Vector3.Lerp(from, to, t);
		switch (kind) {
		case "move":
			if (local) {
				transform.localPosition = now;
			} else {
				transform.position = now;
			}
			break;
		case "scale":
			transform.localScale = now;
			break;
		case "rotate":
			transform.eulerAngles = now;
			break;
		case "fade":
			foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>()) {
				renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, now.x);
			}
			break;
		case "punch":
			// Swings out by the amount and settles back on the starting scale.
			transform.localScale = from + to * (float)(Math.Sin(t * Math.PI * 3) * (1 - t));
			break;
		}
	}
}
