using UnityEngine;

// Laser beam trap sensor. While collision checks are enabled (LaserSensorColliderEnableDisableManagerComponent turns
// them off while the beam is not visible), each frame it casts its beam from its position along transform.right;
// when the first thing the beam meets is the player, it runs m_onSensedScript once (again only after the player has
// left the beam; never again if m_singleUse). TakeSnapShot()/Reset() save and restore that state at checkpoints.
public class LaserSensor : MonoBehaviour {
	public float m_beamLength = 50.0f;
	public bool m_singleUse;
	public Script_SuperType m_onSensedScript;

	private bool collision_check_enabled_ = true;
	private bool player_in_beam_;
	private bool triggered_;
	private bool snapshot_triggered_;
	private int layer_mask_;

	void Awake() {
		// Same layers as the beam of LaserSensorColliderEnableDisableManagerComponent: the player and the level
		layer_mask_ = layer_mask_ | (1 << (LayerMask.NameToLayer("CHARACTER_CONTROLLER_DEFAULT") & 31));
		layer_mask_ = layer_mask_ | (1 << (LayerMask.NameToLayer("CHARACTER_JUMP_GOING_UP") & 31));
		layer_mask_ = layer_mask_ | (1 << (LayerMask.NameToLayer("Default") & 31));
	}

	void Update() {
		if (!collision_check_enabled_ || (m_singleUse && triggered_)) {
			return;
		}

		GameObject player = PlayerInBeam();
		if (player != null && !player_in_beam_) {
			triggered_ = true;
			if (m_onSensedScript != null) {
				m_onSensedScript.Run(player);
			}
		}
		player_in_beam_ = player != null;
	}

	public void SetCollisionCheckEnabled(bool collisionCheckEnabled) {
		collision_check_enabled_ = collisionCheckEnabled;
		if (!collisionCheckEnabled) {
			player_in_beam_ = false;
		}
	}

	public void TakeSnapShot() {
		snapshot_triggered_ = triggered_;
	}

	public void Reset() {
		triggered_ = snapshot_triggered_;
		player_in_beam_ = false;
	}

	// The player if it is the nearest thing the beam meets, else null
	private GameObject PlayerInBeam() {
		RaycastHit[] results = Physics.RaycastAll(transform.position, transform.right, m_beamLength, layer_mask_);

		Collider nearest = null;
		float nearestDistance = m_beamLength;
		for (int i = 0; i < results.Length; i++) {
			if (results[i].collider.transform.IsChildOf(transform)) {
				continue;
			}
			if (nearest == null || results[i].distance < nearestDistance) {
				nearest = results[i].collider;
				nearestDistance = results[i].distance;
			}
		}

		if (nearest != null && nearest.CompareTag("PLAYER")) {
			return nearest.gameObject;
		}
		return null;
	}
}
