using UnityEngine;

// Rotating blade or platform: turns its object by m_rotationSpeed (degrees per second around its local axes).
// Reset() (CheckpointUserComponent) puts it back at the rotation it started the level with.
public class RotatingComponent : MonoBehaviour
{
	public Vector3 m_rotationSpeed = new Vector3(0.0f, 0.0f, 90.0f);

	private Quaternion start_local_rotation_;

	void Awake()
	{
		start_local_rotation_ = transform.localRotation;
	}

	void Update()
	{
		transform.Rotate(m_rotationSpeed * Time.deltaTime);
	}

	public void Reset()
	{
		transform.localRotation = start_local_rotation_;
	}
}
