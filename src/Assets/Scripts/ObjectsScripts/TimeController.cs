using UnityEngine;

// Time-scale effects on the player: a freeze on a hit, slow motion; the scale is held each frame and
// comes back to normal after the given real-time duration (at once, or linearly). Switched off (by the
// pause menu or a tutorial that stops time) it makes none.
public class TimeController : MonoBehaviour
{
	private float startTime;
	private float endTime = -1;
	private float shrunkScale;
	private bool linearReturn;

	public void hitPause(float duration)
	{
		shrinkTime(0, duration);
	}

	public void shrinkTime(float timeScale, float duration, bool linear = false)
	{
		if (!enabled)
			return;
		Time.timeScale = timeScale;
		shrunkScale = timeScale;
		linearReturn = linear;
		startTime = Time.realtimeSinceStartup;
		endTime = startTime + duration;
	}

	void Update()
	{
		if (endTime < 0)
			return;
		float now = Time.realtimeSinceStartup;
		if (now >= endTime)
		{
			Time.timeScale = 1;
			endTime = -1;
		}
		else
		{
			Time.timeScale = linearReturn ? Mathf.Lerp(shrunkScale, 1, (now - startTime) / (endTime - startTime)) : shrunkScale;
		}
	}
}
