// Stand-in for the MOGA (PowerA) controller plugin (Moga_ControllerManager, Moga_Input), written from
// the game's calls, not PowerA's code: no MOGA controller is connected on this machine; Moga_Input
// reads the same Input state as UnityEngine.Input (keys and axes the host sets).
using UnityEngine;

public class Moga_ControllerManager : MonoBehaviour
{
	// Player 1's buttons as Unity key codes (inspector values; None unless the scene sets them).
	public KeyCode p1ButtonA, p1ButtonB, p1ButtonX, p1ButtonStart;
	public KeyCode p1ButtonDPadLeft, p1ButtonDPadRight, p1ButtonDPadDown;

	public bool isControllerConnected() { return false; }
}

public static class Moga_Input
{
	public static bool GetKey(KeyCode key) { return Input.GetKey(key); }
	public static bool GetKeyDown(KeyCode key) { return Input.GetKeyDown(key); }
	public static bool GetKeyUp(KeyCode key) { return Input.GetKeyUp(key); }
	public static float GetAxisRaw(string axisName) { return Input.GetAxisRaw(axisName); }
}
