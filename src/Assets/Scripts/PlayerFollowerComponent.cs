using UnityEngine;

// The camera's target ("MainCameraTarget"): follows the player with a horizontal lead on the side
// the player faces (or the side of the lead itself when forced), an offset in y, and axis locks.
// Its z is set by the camera zones.
public class PlayerFollowerComponent : MonoBehaviour
{
	public Vector3 position;
	public CommonTypes.DirectionEnum player_direction_ = CommonTypes.DirectionEnum.RIGHT;
	public float cameraLead = 3;
	public float cameraChangeLeadTime = 1;
	public bool forceLead;
	public bool locked;
	public bool lock_camera_x_;
	public bool lock_camera_y_;
	public float camera_locked_position_x_;
	public float camera_locked_position_y_;
	public float camera_target_player_offset_y_ = 1;

	private Transform player_;
	private float current_lead_;
	private float lead_velocity_;

	void Awake()
	{
		position = transform.position;
	}

	void Start()
	{
		ForceSetCameraOnPlayer();
	}

	private float WantedLead()
	{
		if (forceLead)
			return cameraLead;
		return player_direction_ == CommonTypes.DirectionEnum.RIGHT ? Mathf.Abs(cameraLead) : -Mathf.Abs(cameraLead);
	}

	private bool FindPlayer()
	{
		if (player_ == null)
		{
			GameObject player = GameObject.FindWithTag("PLAYER");
			if (player != null)
				player_ = player.transform;
		}
		return player_ != null;
	}

	private void Place()
	{
		position.x = lock_camera_x_ ? camera_locked_position_x_ : player_.position.x + current_lead_;
		position.y = lock_camera_y_ ? camera_locked_position_y_ : player_.position.y + camera_target_player_offset_y_;
		transform.position = position;
	}

	void LateUpdate()
	{
		if (locked || !FindPlayer())
			return;
		current_lead_ = Mathf.SmoothDamp(current_lead_, WantedLead(), ref lead_velocity_, cameraChangeLeadTime);
		Place();
	}

	public void ForceSetCameraOnPlayer()
	{
		if (!FindPlayer())
			return;
		current_lead_ = WantedLead();
		lead_velocity_ = 0;
		Place();
	}

	public void SetCameraLead(float lead)
	{
		cameraLead = lead;
	}

	public void MultiplyCameraLead(float factor)
	{
		cameraLead *= factor;
	}

	public float Get_camera_target_player_offset_y()
	{
		return camera_target_player_offset_y_;
	}

	public void Set_camera_target_player_offset_y(float offsetY)
	{
		camera_target_player_offset_y_ = offsetY;
	}
}
