using UnityEngine;

// Moves its object along m_moveVector at m_speed.
// Enabling it starts the motion after m_startDelay: back and forth between its start and start + m_moveVector,
// pausing m_delay at each end (m_pingPong), or one move that disables the component when it ends.
// Action() makes one move after m_delay (punch traps), Stop() halts the motion (checkpoints, falling platforms).
// m_onMoveEndScript runs each time a move reaches its end (e.g. OneStepEndEventScript of a punch trap).
public class MovingComponent : MonoBehaviour
{
	enum StateEnum
	{
		IDLE,
		WAITING,
		MOVING
	};

	public Vector3 m_moveVector;
	public float m_speed;
	public float m_delay;
	public float m_startDelay;
	public bool m_pingPong = true;
	public Script_SuperType m_onMoveEndScript;

	StateEnum state_ = StateEnum.IDLE;
	bool single_move_;
	bool going_back_;
	float wait_time_left_;
	Vector3 origin_position_;
	Vector3 move_end_position_;
	Vector3 move_vector_;

	void Awake()
	{
		origin_position_ = transform.position;
	}

	void Update()
	{
		switch (state_)
		{
			case StateEnum.IDLE:
				// Enabled and not moving yet (first time, after Stop or after a single move): start over
				going_back_ = false;
				Wait(m_startDelay);
				break;

			case StateEnum.WAITING:
				wait_time_left_ -= Time.deltaTime;
				if (wait_time_left_ <= 0.0f)
				{
					BeginMove();
				}
				break;

			case StateEnum.MOVING:
				Vector3 position = Vector3.MoveTowards(transform.position, move_end_position_, m_speed * Time.deltaTime);
				transform.position = position;
				if (position == move_end_position_)
				{
					EndMove();
				}
				break;
		}
	}

	public void Action()
	{
		single_move_ = true;
		Wait(m_delay);
		enabled = true;
	}

	public void Stop()
	{
		state_ = StateEnum.IDLE;
		single_move_ = false;
	}

	void Wait(float time)
	{
		wait_time_left_ = time;
		state_ = StateEnum.WAITING;
	}

	// The end is computed when the move begins, so m_moveVector may be changed until then
	void BeginMove()
	{
		move_vector_ = m_moveVector;
		if (single_move_ || !m_pingPong)
		{
			move_end_position_ = transform.position + m_moveVector;
		}
		else
		{
			move_end_position_ = going_back_ ? origin_position_ : origin_position_ + m_moveVector;
		}
		state_ = StateEnum.MOVING;
	}

	void EndMove()
	{
		if (!m_pingPong && m_moveVector != move_vector_)
		{
			// Asked for another move while moving (a pressure key let go): end toward the latest request
			BeginMove();
		}
		else if (single_move_ || !m_pingPong)
		{
			single_move_ = false;
			state_ = StateEnum.IDLE;
			enabled = false;
		}
		else
		{
			going_back_ = !going_back_;
			Wait(m_delay);
		}

		if (m_onMoveEndScript != null)
		{
			m_onMoveEndScript.Run(gameObject);
		}
	}
}
