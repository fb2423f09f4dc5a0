// Stand-in for iTween (the tweening library), written from the game's calls, not iTween's code.
// Each tween is an iTween component on its target that runs over its time and then removes itself,
// calling the "onstart"/"oncomplete" messages of the target with their "...params". The camera fade
// is an object whose alpha (0 clear, 1 black) tweens; nothing is drawn.
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static GameObject cameraFade;

	/// <summary>The camera fade's alpha now.</summary>
	public float amount;

	string type;
	Hashtable args = new Hashtable();
	float from, to, duration, elapsed;
	bool started;
	Quaternion startRotation;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static GameObject CameraFadeAdd()
	{
		if (cameraFade == null)
		{
			cameraFade = new GameObject("iTween Camera Fade");
			cameraFade.AddComponent<iTween>().type = "camerafade";
		}
		return cameraFade;
	}

	public static void CameraFadeFrom(float amount, float time) { Fade(amount, 0f, time); }

	public static void CameraFadeTo(float amount, float time)
	{
		if (cameraFade != null) Fade(cameraFade.GetComponent<iTween>().amount, amount, time);
	}

	static void Fade(float start, float end, float time)
	{
		if (cameraFade == null) return;
		iTween t = cameraFade.GetComponent<iTween>();
		t.from = start; t.to = end; t.duration = time; t.elapsed = 0f; t.amount = time <= 0f ? end : start;
	}

	public static void CameraFadeDestroy()
	{
		if (cameraFade != null) Destroy(cameraFade);
	}

	public static void RotateBy(GameObject target, Vector3 amount, float time) { Launch(target, "rotateby", Hash("amount", amount, "time", time)); }
	public static void ShakeRotation(GameObject target, Vector3 amount, float time) { Launch(target, "shakerotation", Hash("amount", amount, "time", time)); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, "shakerotation", args); }
	public static void FadeTo(GameObject target, float alpha, float time) { Launch(target, "fadeto", Hash("alpha", alpha, "time", time)); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
			if (t.type != "camerafade") Destroy(t);
	}

	/// <summary>As iTween's conflict check: a new tween replaces a tween of its type running on the target,
	/// unless it is the very same tween again (then the new one is dropped).</summary>
	static void Launch(GameObject target, string type, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.type != type || !old.enabled) continue;
			if (old.args.Count == args.Count && args.Keys.Cast<object>().All(k => old.args.ContainsKey(k) && Equals(old.args[k], args[k]))) return;
			old.enabled = false;
			Destroy(old);
		}
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.args = args;
		t.duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
	}

	void Callback(string name)
	{
		if (args.ContainsKey(name)) gameObject.SendMessage((string)args[name], args[name + "params"], SendMessageOptions.DontRequireReceiver);
	}

	Vector3 Amount { get { return args.ContainsKey("amount") ? (Vector3)args["amount"] : Vector3.zero; } }

	void SetAlpha(float alpha)
	{
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			Color c = r.material.color;
			c.a = alpha;
			r.material.color = c;
		}
	}

	void Update()
	{
		if (type == "camerafade")
		{
			if (duration <= 0f) return;
			elapsed += Time.deltaTime;
			amount = Mathf.Lerp(from, to, elapsed / duration);
			if (elapsed >= duration) duration = 0f;
			return;
		}
		if (!started)
		{
			started = true;
			startRotation = transform.localRotation;
			Renderer r = GetComponentInChildren<Renderer>();
			from = r != null ? r.material.color.a : 1f;
			Callback("onstart");
		}
		elapsed += Time.deltaTime;
		float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
		if (type == "rotateby") transform.localRotation = startRotation * Quaternion.Euler(Amount * 360f * t);
		else if (type == "shakerotation") transform.localRotation = t < 1f ? startRotation * Quaternion.Euler(Vector3.Scale(Amount, new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f))) * (1f - t)) : startRotation;
		else if (type == "fadeto") SetAlpha(Mathf.Lerp(from, System.Convert.ToSingle(args["alpha"]), t));
		if (t < 1f) return;
		Callback("oncomplete");
		Destroy(this);
	}
}
