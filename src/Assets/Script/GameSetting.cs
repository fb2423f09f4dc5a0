using UnityEngine;

public enum ResolutionQuality
{
	Low,
	High
}

public enum Device
{
	Phone,
	Tablet
}

public class GameSetting : MonoBehaviour
{
	// Chapters 2..6: whether the player has already seen each one open (index = chapter number - 2).
	public static bool[] UnlockChapter = new bool[6];

	public static bool isFreeVersion = true;

	// Platform flags: set where the game runs on such a device or finds such a controller.
	public static bool isGameStick = false;
	public static bool isFireTv = false;
	public static bool hideControlSettings = false;

	public static SystemLanguage current_language = SystemLanguage.English;

	private static bool virtualGamepad = true;

	public ResolutionQuality currentQuality = ResolutionQuality.High;
	public Device currentDevice = Device.Phone;
	public bool LoadEmptyLevel = false;

	public static bool IsVirtualGamepad()
	{
		return virtualGamepad;
	}

	public static void SetVirtualGamepad(bool value)
	{
		virtualGamepad = value;
	}
}
