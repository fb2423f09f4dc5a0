using UnityEngine;

// Floating bomb (mine): while enabled it bobs up and down around where it was placed, and the first time the
// player touches its trigger it explodes: m_bombModel (or its own renderer) is hidden, its collider turned off and
// m_explosionParticle played. The damage is done by the trap script beside it on the same trigger
// (e.g. EnvironmentWeapon_DamageAndRespawn). Reset() (CheckpointUserComponent) brings the bomb back unexploded.
public class FloatingBombComponent : MonoBehaviour
{
	public float m_floatHeight = 0.25f;
	public float m_floatSpeed = 2.0f;
	public GameObject m_bombModel;
	public ParticleSystem m_explosionParticle;

	private Vector3 start_position_;
	private float float_time_;
	private bool triggered_;

	void Awake()
	{
		start_position_ = transform.position;
	}

	void Update()
	{
		if (triggered_)
		{
			return;
		}

		float_time_ += Time.deltaTime;
		transform.position = start_position_ + Vector3.up * (Mathf.Sin(float_time_ * m_floatSpeed) * m_floatHeight);
	}

	void OnTriggerEnter(Collider inputCollider)
	{
		if (enabled && !triggered_ && inputCollider.CompareTag("PLAYER"))
		{
			Explode();
		}
	}

	void Explode()
	{
		triggered_ = true;
		ShowBomb(false);
		if (m_explosionParticle != null)
		{
			m_explosionParticle.Play();
		}
	}

	public void Reset()
	{
		triggered_ = false;
		float_time_ = 0.0f;
		transform.position = start_position_;
		ShowBomb(true);
		if (m_explosionParticle != null)
		{
			m_explosionParticle.Stop();
		}
	}

	void ShowBomb(bool show)
	{
		if (m_bombModel != null)
		{
			m_bombModel.SetActive(show);
		}
		else if (renderer != null)
		{
			renderer.enabled = show;
		}

		if (collider != null)
		{
			collider.enabled = show;
		}
	}
}
