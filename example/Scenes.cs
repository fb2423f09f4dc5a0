// The scenes the game loads, built the way Unity's scene files would hold them: one of each object
// that the jobs need, with its inspector values and prefabs, and nothing for decoration.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static partial class Scenes
{
	public const int Boot = 0, MainMenu = 1, MainMenuLow = 2, Empty = 3, FirstLevel = 4, LevelCount = 6, IntroCutscene = 10, LastChapterLevel = 13;

	static Dictionary<string, AnimationClip> clips;
	static readonly Vector3 UIPosition = new Vector3(0, -1000, 0);

	/// <summary>Registers every scene with the stand-in host.</summary>
	public static void Register()
	{
		clips = AnimationClip.ReadAll(Path.Combine(AppContext.BaseDirectory, "clips.txt"));
		Host.RegisterScene(Boot, "Boot", BuildBoot);
		Host.RegisterScene(MainMenu, "MainMenu", BuildMainMenu);
		Host.RegisterScene(MainMenuLow, "MainMenuLow", BuildMainMenu);
		Host.RegisterScene(Empty, "Empty", () => { });
		Action[] levels = { PlayerLevel, () => EnemyLevel(), () => ObjectsLevel(), () => ArenaLevel(), TutorialInputLevel, () => ArenaLevel() };
		for (int i = 0; i < LevelCount; i++)
		{
			Action level = levels[i];
			Host.RegisterScene(FirstLevel + i, "Level" + (i / 3 + 1) + "_" + (i % 3 + 1), () => { BuildLevel(); level(); });
		}
		Host.RegisterScene(IntroCutscene, "IntroCutscene", BuildIntroCutscene);
		Host.RegisterScene(LastChapterLevel, "Level3_1", () => { BuildLevel(); ArenaLevel(); });
		Host.RegisterScene(Prototypes, "Prototypes", BuildPrototypes);
		Host.RegisterScene(Leftovers, "Leftovers", BuildLeftovers);
	}

	/// <summary>Resets the world and starts the program: the boot scene.</summary>
	public static void Start()
	{
		Host.Reset();
		Register();
		Host.Boot(Boot);
	}

	// ---- helpers

	public static GameObject Make(string name, GameObject parent = null, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		if (tag != null) go.tag = tag;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	public static Animation Anim(GameObject go, params string[] names)
	{
		Animation a = go.AddComponent<Animation>();
		foreach (string n in names) a.AddClip(clips[n], n);
		return a;
	}

	/// <summary>An Animation with every clip of a model: the data file names them "model/clip".</summary>
	public static Animation Model(GameObject go, string model)
	{
		Animation a = go.AddComponent<Animation>();
		foreach (var clip in clips)
			if (clip.Key.StartsWith(model + "/")) a.AddClip(clip.Value, clip.Key.Substring(model.Length + 1));
		return a;
	}

	static GameObject Button(string name, GameObject parent)
	{
		GameObject b = Make(name, parent);
		Add<BoxCollider>(b);
		Add<UISprite>(b).spriteName = name;
		return b;
	}

	static GameObject Label(string name, GameObject parent, string text)
	{
		GameObject l = Make(name, parent);
		Add<UILabel>(l).text = text;
		return l;
	}

	/// <summary>An NGUI screen: root, its UICamera, and a panel whose Animation the back buttons play.</summary>
	static GameObject Menu(string name, out GameObject panel)
	{
		GameObject root = Host.Prefab(name);
		GameObject camera = Make("Camera", root);
		Add<UICamera>(camera);
		panel = Make("Panel", camera);
		Anim(panel, "Menu_Back");
		return root;
	}

	/// <summary>MenuButton whose shuriken fills, plays Menu_Shuriken and, at its event, pushes the command.</summary>
	static GameObject ShurikenButton(string name, GameObject parent, string command, int world)
	{
		GameObject b = Button(name, parent);
		GameObject shuriken = Make(name + "Shuriken", b);
		Add<UIFilledSprite>(shuriken).fillAmount = 0;
		Anim(shuriken, "Menu_Shuriken");
		MenuCameraManager m = Add<MenuCameraManager>(shuriken);
		m.MENU_COMMAND = command;
		m.worldNumber = world;
		Add<MenuButton>(b).Shuriken = shuriken;
		return b;
	}

	static void AddBackButton(GameObject panel)
	{
		Add<BackButton>(Button("BackButton", panel));
	}

	static GameObject LevelButtonPrefab()
	{
		GameObject b = Host.Prefab("LevelButton");
		Add<BoxCollider>(b);
		Anim(b, "Menu_Button");
		LevelButton level = Add<LevelButton>(b);
		Label("Level Name", b, "");
		Add<UISprite>(Make("Lock", b)).spriteName = "Lock";
		level.back = Add<UISprite>(Make("Back", b));
		level.Shuriken1 = Hidden("Shuriken1", b);
		level.Shuriken2 = Hidden("Shuriken2", b);
		level.Shuriken3 = Hidden("Shuriken3", b);
		level.FreeVersion = Hidden("FreeVersion", b);
		return b;
	}

	static UISprite Hidden(string name, GameObject parent)
	{
		UISprite sprite = Add<UISprite>(Make(name, parent));
		sprite.spriteName = name;
		sprite.enabled = false;
		return sprite;
	}

	// ---- scenes

	static void BuildBoot()
	{
		GameObject gc = Make("GameController", null, "GAMECONTROLLER");
		PauseMenuController pmc = Add<PauseMenuController>(gc);
		Add<GameSetting>(gc);
		GameLevelManager glm = Add<GameLevelManager>(gc);
		int levelNo = FirstLevel;
		for (int w = 0; w < 2; w++)
		{
			var world = new WorldInfo { StarsNeedToUnlock = 3 * w };
			for (int l = 0; l < 3; l++, levelNo++)
			{
				var level = new LevelInfo { levelNo = levelNo, LevelName = "Level" + (w + 1) + "_" + (l + 1), levelDesc = "Chapter " + (w + 1) + " - Level " + (l + 1), ParTime = 60 };
				if (l == 0) level.requiredStarsToUnlock = 3 * w;
				else if (w == 1 && l == 2) level.requiredStarsToUnlock = 6;
				else level.preReqLevelNo = levelNo - 1;
				// OrbCounterComponent reads the orbs at index 1; Level1_1 and Level1_2 hold none
				bool none = w == 0 && l < 2;
				level.CollectableItems.Add(new CollectableItem { CollectableName = GeneralEnums.CollectableTypes.Kanji, Amount = none ? 0 : 2 });
				level.CollectableItems.Add(new CollectableItem { CollectableName = GeneralEnums.CollectableTypes.Orb, Amount = none ? 0 : 10 });
				world.levels.Add(level);
			}
			glm.Worlds.Add(world);
		}
		// The last chapter: one arena, 9 stars.
		var last = new WorldInfo { StarsNeedToUnlock = 9 };
		var arena = new LevelInfo { levelNo = LastChapterLevel, LevelName = "Level3_1", levelDesc = "Chapter 3 - Level 1", ParTime = 60, requiredStarsToUnlock = 9 };
		arena.CollectableItems.Add(new CollectableItem { CollectableName = GeneralEnums.CollectableTypes.Kanji, Amount = 2 });
		arena.CollectableItems.Add(new CollectableItem { CollectableName = GeneralEnums.CollectableTypes.Orb, Amount = 10 });
		last.levels.Add(arena);
		glm.Worlds.Add(last);

		GameObject loading = Host.Prefab("LoadingScreen");
		Add<LoadingScreenManager>(loading).ProgressBar = Add<UILabel>(Make("ProgressBar", loading));
		pmc.LoadingScreen = loading;

		// The Android build boots behind its expansion-file check (the folder is a setting, OBB_EXPANSION_PATH):
		// the game controller wakes when the main .obb is there.
		if (Environment.GetEnvironmentVariable("OBB_EXPANSION_PATH") != null)
		{
			gc.SetActive(false);
			Make("ObbDownloader").AddComponent<ObbDownloader>().GameController = gc;
		}
		GameObject panel;
		pmc.PauseScreen = Menu("PauseScreen", out panel);
		pmc.PauseScreen.transform.position = UIPosition;
		Add<ReturnToGame>(Button("ReturnToGame", panel));
		Add<RestartButton>(Button("RestartButton", panel));
		Add<GotoMainMenuButton>(Button("GotoMainMenuButton", panel));
		Add<ToggleControls>(Button("ToggleControls", panel));
	}

	static void BuildIntroCutscene()
	{
		GameObject camera = Make("Main Camera", null, "MainCamera");
		Add<Camera>(camera);
		Add<CameraFadeComponent>(camera);
		AudioSource music = Add<AudioSource>(Make("MusicPlayer"));
		music.clip = new AudioClip { name = "Intro" };
		music.playOnAwake = false;
		GameObject cutscene = Make("Cutscene");
		Anim(cutscene, "Intro_Cutscene");
		Add<Cutscene>(cutscene).cutsceneLabel = Label("CutsceneText", cutscene, "").GetComponent<UILabel>();
		Add<SkipButton>(Button("SkipButton", null)).isStartingCutscene = true;
	}

	static void BuildMainMenu()
	{
		GameObject mcObject = Make("MenuController", null, "MENUCONTROLLER");
		MenuController mc = Add<MenuController>(mcObject);
		Add<CameraFadeComponent>(mcObject);
		Add<MenuButtonHandler>(Make("MenuButtonHandler", null, "MENUBUTTONHANDLER"));

		GameObject panel;
		mc.mainMenu = Menu("MainMenu", out panel);
		Add<CameraFadeComponent>(mc.mainMenu);
		ShurikenButton("PlayButton", panel, MenuController.ChapterCommand, 0);
		ShurikenButton("SettingsButton", panel, MenuController.SettingCommand, 0);
		ShurikenButton("CreditsButton", panel, MenuController.CreditsCommand, 0);
		ShurikenButton("AchievementsButton", panel, MenuController.AchievementCommand, 0);
		Add<TwitterButton>(Button("TwitterButton", panel));
		Add<UISprite>(Make("Title", panel));
		SpriteLanguageChangerComponent title = Add<SpriteLanguageChangerComponent>(panel.transform.Find("Title").gameObject);
		title.EnglishSpriteName = "Title_EN"; title.FrenchSpriteName = "Title_FR"; title.GermanSpriteName = "Title_DE";
		title.SpanishSpriteName = "Title_ES"; title.ItalianSpriteName = "Title_IT"; title.RussianSpriteName = "Title_RU";

		mc.chapterMenu = Menu("ChapterMenu", out panel);
		Add<StarsEarnedLabel>(Label("StarsEarned", panel, ""));
		for (int w = 0; w < 2; w++)
		{
			GameObject b = Button("Chapter" + (w + 1) + "Button", panel);
			b.GetComponent<UISprite>().spriteName = "Chapter_Locked";
			Add<SoundComponent>(Make("Sound", b));
			ChapterButton chapter = Add<ChapterButton>(b);
			chapter.worldNumber = w;
			chapter.MENU_COMMAND = MenuController.LevelCommand;
			chapter.unlockParticle = Make("UnlockParticle", b);
			Add<ParticleSystem>(chapter.unlockParticle);
		}
		// The last chapter's button shows a texture: its material changes when it opens.
		GameObject lastChapter = Make("Chapter3Button", panel);
		Add<BoxCollider>(lastChapter);
		Add<UITexture>(lastChapter).material = new Material { name = "Chapter_Locked" };
		Add<SoundComponent>(Make("Sound", lastChapter));
		Chapter6Button lastButton = Add<Chapter6Button>(lastChapter);
		lastButton.worldNumber = 2;
		lastButton.MENU_COMMAND = MenuController.LevelCommand;
		lastButton.unlocked = new Material { name = "Chapter_3" };
		lastButton.unlockParticle = Make("UnlockParticle", lastChapter);
		Add<ParticleSystem>(lastButton.unlockParticle);
		AddBackButton(panel);

		mc.levelMenu = Menu("LevelMenu", out panel);
		MainMenuNGUI levels = Add<MainMenuNGUI>(mc.levelMenu);
		levels.levelButtonsParent = Make("Levels", panel).transform;
		GameObject note = Label("LevelNote", panel, "");
		Anim(note, "Menu_Note");
		levels.levelNote = note.GetComponent<UILabel>();
		levels.levelButtonPrefab = LevelButtonPrefab();
		levels.FirstCutsceneLevelNo = IntroCutscene;
		AddBackButton(panel);
		Add<ResetButton>(Button("ResetButton", panel)).mainmenu = levels;

		mc.settingScreen = Menu("SettingScreen", out panel);
		Add<ControlsButton>(Button("ControlsButton", panel));
		Add<SaveGameSetting>(Button("SaveButton", panel));
		Add<OKButton>(Button("OKButton", panel));
		Add<RecordingOptionUI>(Button("RecordingOption", panel));
		// The debug and cheat buttons.
		Add<UnlockButton>(Button("UnlockButton", panel));
		Add<SaveInfoButton>(Button("SaveInfoButton", panel)).labelSaveStatus = Label("SaveStatus", panel, "").GetComponent<UILabel>();
		LoadRecordInfo records = Add<LoadRecordInfo>(Button("LoadRecordInfo", panel));
		records.NameLabel = Label("PlayerName", panel, "").GetComponent<UILabel>();
		records.InfoLabel = Label("Records", panel, "").GetComponent<UILabel>();

		mc.creditsScreen = Menu("CreditsScreen", out panel);
		Label("CreditsText", panel, "Credits");
		Add<UILablePersianHelper>(Label("CreditsPersian", panel, "")).text = "\u0628\u0627 \u062a\u0634\u06a9\u0631";
		AddBackButton(panel);

		mc.achievementMenu = Menu("AchievementMenu", out panel);
		Label("AchievementsText", panel, "Achievements");
		AddBackButton(panel);

		// The menus that MenuController shows by SetActive are saved inactive: they wake when shown.
		foreach (GameObject menu in new[] { mc.mainMenu, mc.chapterMenu, mc.levelMenu, mc.achievementMenu })
			menu.SetActive(false);

		mc.buyFullVersionScreen = Menu("BuyFullVersionScreen", out panel);
		Label("BuyText", panel, "Buy the full version");
		ShurikenButton("BuyBackButton", panel, MenuController.BuyBackCommand, 0);

		mc.askControlsScreen = Menu("AskControlsScreen", out panel);
		Label("AskText", panel, "Choose your controls");
		Add<ChooseControlButton>(Button("VirtualGamepadButton", panel)).isVirtualGamepad = true;
		Add<ChooseControlButton>(Button("GesturesButton", panel)).isVirtualGamepad = false;
	}
}
