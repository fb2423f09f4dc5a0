using UnityEngine;

// The two attack slots beside the player: one enemy at a time may attack from each side.
public class SlotSystemComponent : MonoBehaviour {
	public float slotDistance = 1.5f;
	public static SlotSystemComponent main;

	private SlotUserComponent left_side_user_;
	private SlotUserComponent right_side_user_;

	private void Awake() {
		main = this;
	}

	public float GetLeftSideSlotPositionX() {
		return transform.position.x - slotDistance;
	}

	public float GetRightSideSlotPositionX() {
		return transform.position.x + slotDistance;
	}

	// Gives the requester the slot on its own side when free, else the other one when free.
	public SlotUserComponent.CurrentSlotStatus TakeSlot(SlotUserComponent requester) {
		bool fromLeft = requester.transform.position.x < transform.position.x;
		if (left_side_user_ == null && (fromLeft || right_side_user_ != null)) {
			left_side_user_ = requester;
			return SlotUserComponent.CurrentSlotStatus.LEFT;
		}
		if (right_side_user_ == null) {
			right_side_user_ = requester;
			return SlotUserComponent.CurrentSlotStatus.RIGHT;
		}
		return SlotUserComponent.CurrentSlotStatus.NONE;
	}

	public void FreeSlot(SlotUserComponent user) {
		if (left_side_user_ == user) left_side_user_ = null;
		if (right_side_user_ == user) right_side_user_ = null;
	}
}
