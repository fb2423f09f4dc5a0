// Stand-in for NGUI's UICamera, written from the game's calls: it is how a tap reaches a widget.
// The host's click on a GameObject sends OnPress(true), OnPress(false) and OnClick to it, as NGUI
// does, when NGUI could hit it: the object is active, its collider (if any) is enabled, and the
// nearest UICamera above it (if any) is enabled.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>Host side: a tap on the object. Returns false when the tap can't reach it.</summary>
	public static bool Click(GameObject target)
	{
		if (!Reaches(target)) return false;
		target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>Whether a tap could reach the object now.</summary>
	public static bool Reaches(GameObject target)
	{
		if (target == null || !target.activeInHierarchy) return false;
		Collider c = target.collider;
		if (c != null && !c.enabled) return false;
		for (Transform t = target.transform; t != null; t = t.parent)
		{
			UICamera cam = t.GetComponent<UICamera>();
			if (cam != null) return cam.enabled;
		}
		return true;
	}
}
