// Stand-in for iTween (the tweening library), written from the game's calls: the camera fade is an
// object whose alpha (0 clear, 1 black) tweens over time; nothing is drawn.
using UnityEngine;

public class iTween : MonoBehaviour
{
	static GameObject cameraFade;
	float from, to, duration, elapsed;

	/// <summary>The camera fade's alpha now (0 when there is none).</summary>
	public float amount;

	public static GameObject CameraFadeAdd()
	{
		if (cameraFade == null)
		{
			cameraFade = new GameObject("iTween Camera Fade");
			cameraFade.AddComponent<iTween>();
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
		t.from = start; t.to = end; t.duration = time; t.elapsed = 0f; t.amount = start;
		if (time <= 0f) t.amount = end;
	}

	public static void CameraFadeDestroy()
	{
		if (cameraFade != null) Destroy(cameraFade);
	}

	void Update()
	{
		if (duration <= 0f) return;
		elapsed += Time.deltaTime;
		amount = Mathf.Lerp(from, to, elapsed / duration);
		if (elapsed >= duration) duration = 0f;
	}
}
