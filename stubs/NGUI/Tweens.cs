// Stand-in for NGUI's tweens (UITweener, TweenAlpha), written from the game's calls, not NGUI's code:
// once enabled, a tween plays over `duration` seconds of real time (it goes on while the game is
// paused), then disables itself; enabling it again plays it again from the start.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

	public Method method = Method.Linear;
	public float duration = 1f;
	float elapsed, last;

	void OnEnable()
	{
		elapsed = 0f;
		last = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		elapsed += now - last;
		last = now;
		float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		switch (method)
		{
			case Method.EaseIn: t = t * t; break;
			case Method.EaseOut: t = 1f - (1f - t) * (1f - t); break;
			case Method.EaseInOut: t = t * t * (3f - 2f * t); break;
		}
		Sample(t);
		if (elapsed >= duration) enabled = false;
	}

	/// <summary>Puts the tweened value at the given point of the tween (0 start, 1 end).</summary>
	protected abstract void Sample(float factor);
}

/// <summary>Tweens the alpha of the UIWidget on its object from `from` to `to`.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float factor)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = Mathf.Lerp(from, to, factor);
	}
}
