using UnityEngine;

// A kanji to collect. CollectibleTriggered() (from KanjiOnTriggerEnterScript / CollectibleTriggeredScript)
// gives it to the player (PlayerActionsBrain.AddKanjiUniqueIDToArrayList lights its HUD kanji) and hides it;
// Reset() (from CheckpointUserComponent, when it was not collected at the checkpoint) takes it back and shows it.
public class CollectibleComponent : MonoBehaviour
{
	// "1" or "2": which kanji of the level (KanjiLighter.LightKanji / DimKanji)
	public string m_uniqueID = "1";

	public bool collected;

	public void CollectibleTriggered()
	{
		if (collected)
		{
			return;
		}

		collected = true;
		if (PlayerActionsBrain.main_ != null)
		{
			PlayerActionsBrain.main_.AddKanjiUniqueIDToArrayList(m_uniqueID);
		}
		gameObject.SetActive(false);
	}

	public void Reset()
	{
		if (collected && PlayerActionsBrain.main_ != null)
		{
			PlayerActionsBrain.main_.RemoveKanjiUniqueIDToArrayList(m_uniqueID);
		}

		collected = false;
		gameObject.SetActive(true);
	}
}
