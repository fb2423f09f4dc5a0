using UnityEngine;

// Trigger that, the first time the player enters it, activates m_objectsToActivate and enables
// m_componentsToEnable (e.g. a FloatingBombComponent or a MovingComponent left disabled in the level).
// TakeSnapshot()/Reset() (CheckpointUserComponent) save and restore whether it was triggered, and the state
// of what it activates.
public class triggerActivator : MonoBehaviour
{
	public GameObject[] m_objectsToActivate = new GameObject[0];
	public Behaviour[] m_componentsToEnable = new Behaviour[0];

	private bool triggered_;
	private bool snapshot_triggered_;
	private bool[] snapshot_objects_active_;
	private bool[] snapshot_components_enabled_;

	void OnTriggerEnter(Collider inputCollider)
	{
		if (enabled && !triggered_ && inputCollider.CompareTag("PLAYER"))
		{
			triggered_ = true;
			for (int i = 0; i < m_objectsToActivate.Length; i++)
			{
				if (m_objectsToActivate[i] != null)
				{
					m_objectsToActivate[i].SetActive(true);
				}
			}
			for (int i = 0; i < m_componentsToEnable.Length; i++)
			{
				if (m_componentsToEnable[i] != null)
				{
					m_componentsToEnable[i].enabled = true;
				}
			}
		}
	}

	public void TakeSnapshot()
	{
		snapshot_triggered_ = triggered_;
		snapshot_objects_active_ = new bool[m_objectsToActivate.Length];
		for (int i = 0; i < m_objectsToActivate.Length; i++)
		{
			snapshot_objects_active_[i] = m_objectsToActivate[i] != null && m_objectsToActivate[i].activeSelf;
		}
		snapshot_components_enabled_ = new bool[m_componentsToEnable.Length];
		for (int i = 0; i < m_componentsToEnable.Length; i++)
		{
			snapshot_components_enabled_[i] = m_componentsToEnable[i] != null && m_componentsToEnable[i].enabled;
		}
	}

	public void Reset()
	{
		triggered_ = snapshot_triggered_;
		if (snapshot_objects_active_ == null)
		{
			return;
		}
		for (int i = 0; i < m_objectsToActivate.Length && i < snapshot_objects_active_.Length; i++)
		{
			if (m_objectsToActivate[i] != null)
			{
				m_objectsToActivate[i].SetActive(snapshot_objects_active_[i]);
			}
		}
		for (int i = 0; i < m_componentsToEnable.Length && i < snapshot_components_enabled_.Length; i++)
		{
			if (m_componentsToEnable[i] != null)
			{
				m_componentsToEnable[i].enabled = snapshot_components_enabled_[i];
			}
		}
	}
}
