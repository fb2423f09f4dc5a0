using UnityEngine;

// An enemy's side of the attack slots: it attacks the player only from a slot it holds.
public class SlotUserComponent : MonoBehaviour {
	public enum CurrentSlotStatus {
		NONE,
		LEFT,
		RIGHT
	}

	private CurrentSlotStatus current_slot_status_ = CurrentSlotStatus.NONE;

	public bool RequestToTakeSlot() {
		if (current_slot_status_ == CurrentSlotStatus.NONE && SlotSystemComponent.main != null)
			current_slot_status_ = SlotSystemComponent.main.TakeSlot(this);
		return current_slot_status_ != CurrentSlotStatus.NONE;
	}

	public void FreeSlot() {
		if (current_slot_status_ != CurrentSlotStatus.NONE && SlotSystemComponent.main != null)
			SlotSystemComponent.main.FreeSlot(this);
		current_slot_status_ = CurrentSlotStatus.NONE;
	}

	public CurrentSlotStatus GetCurrentSlotStatus() {
		return current_slot_status_;
	}

	void OnDestroy() {
		FreeSlot();
	}
}
