// Stand-in for the OUYA Unity SDK (OuyaSDK) and its sample helper OuyaExampleCommon, written from the
// game's calls, not OUYA's code: this machine is no OUYA console and has no OUYA controller connected,
// so no button is ever down, and a button or axis maps to no key code or axis name that Input sets.
using UnityEngine;

public static class OuyaSDK
{
	public enum KeyEnum { BUTTON_DPAD_UP, BUTTON_DPAD_RIGHT, BUTTON_DPAD_DOWN, BUTTON_DPAD_LEFT }

	public enum OuyaPlayer { player1, player2, player3, player4 }

	public static bool IsOUYA() { return false; }

	/// <summary>No controller: (KeyCode)(-1), the "no key" value that the game checks for.</summary>
	public static KeyCode GetUnityKeyCode(KeyEnum keyCode, OuyaPlayer player) { return (KeyCode)(-1); }

	public static bool GetAxisInverted(KeyEnum keyCode, OuyaPlayer player) { return false; }

	/// <summary>No controller: no axis name (null), which the game skips.</summary>
	public static string GetUnityAxisName(KeyEnum keyCode, OuyaPlayer player) { return null; }
}

public static class OuyaExampleCommon
{
	public static OuyaSDK.OuyaPlayer Player = OuyaSDK.OuyaPlayer.player1;

	public static bool GetButtonDown(OuyaSDK.KeyEnum keyCode, OuyaSDK.OuyaPlayer player) { return false; }
}
