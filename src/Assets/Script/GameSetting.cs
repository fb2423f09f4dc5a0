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
	public static bool isNvidiaShield = false;
	public static bool mogaFound = false;
	public static bool iosControllerFound = false;
	public static bool hideControlSettings = false;
	public static bool IsRecordingEnabled = false;

	public static SystemLanguage current_language = SystemLanguage.English;

	private static bool virtualGamepad = true;

	public ResolutionQuality currentQuality = ResolutionQuality.High;
	public Device currentDevice = Device.Phone;
	public bool LoadEmptyLevel = false;
	public bool DisableForLowQuality = false;
	public bool IsClothEnabled = true;
	public bool musicIsMute = false;
	public float musicVolume = 1;
	public bool sfxIsMute = false;

	// The free version plays the first chapter.
	public static bool isLevelFree(int levelNo)
	{
		GameLevelManager glm = GameObject.FindWithTag("GAMECONTROLLER").GetComponent<GameLevelManager>();
		return glm.Worlds[0].levels.Exists(level => level.levelNo == levelNo);
	}

	// The device the game runs on: a TV box or console plays with its gamepad.
	void Awake()
	{
		string model = SystemInfo.deviceModel.ToUpper();
		isNvidiaShield = model.Contains("SHIELD");
		isGameStick = model.Contains("GAMESTICK");
		isFireTv = model.StartsWith("AMAZON AFT");

		// The game speaks the device's language when it is one of its six.
		switch (Application.systemLanguage)
		{
			case SystemLanguage.French:
			case SystemLanguage.German:
			case SystemLanguage.Italian:
			case SystemLanguage.Spanish:
			case SystemLanguage.Russian:
				current_language = Application.systemLanguage;
				break;
			default:
				current_language = SystemLanguage.English;
				break;
		}
	}

	public static bool IsVirtualGamepad()
	{
		return virtualGamepad;
	}

	public static void SetVirtualGamepad(bool value)
	{
		virtualGamepad = value;
	}
}
