using UnityEngine;

// Platform that appears and disappears on a timer: shown (renderer + collider on) for m_enabledTime,
// then hidden for m_disabledTime, and so on. m_initialState is the state it starts the level in;
// TimeBasedPlatformCheckpointScript puts it back in a given state at a checkpoint.
public class TimeBasedPlatformComponent : MonoBehaviour
{
	public enum StateEnum
	{
		TBPlatformCheckpoint_ACTIVATE,
		TBPlatformCheckpoint_DEACTIVATE
	};

	public float m_enabledTime = 2.0f;
	public float m_disabledTime = 2.0f;
	public StateEnum m_initialState = StateEnum.TBPlatformCheckpoint_ACTIVATE;

	bool platform_enabled_;
	float state_start_time_;

	void Start()
	{
		if (m_initialState == StateEnum.TBPlatformCheckpoint_ACTIVATE)
		{
			EnableTimeBasedPlatform();
		}
		else
		{
			DisableTimeBasedPlatform();
		}
	}

	void Update()
	{
		float timeDifference = Time.timeSinceLevelLoad - state_start_time_;

		if (platform_enabled_ && timeDifference >= m_enabledTime)
		{
			DisableTimeBasedPlatform();
		}
		else if (!platform_enabled_ && timeDifference >= m_disabledTime)
		{
			EnableTimeBasedPlatform();
		}
	}

	public void EnableTimeBasedPlatform()
	{
		SetPlatform(true);
	}

	public void DisableTimeBasedPlatform()
	{
		SetPlatform(false);
	}

	void SetPlatform(bool platformEnabled)
	{
		platform_enabled_ = platformEnabled;
		state_start_time_ = Time.timeSinceLevelLoad;

		if (renderer != null)
		{
			renderer.enabled = platformEnabled;
		}
		if (collider != null)
		{
			collider.enabled = platformEnabled;
		}
	}
}
