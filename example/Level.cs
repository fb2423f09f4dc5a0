// A level scene: the player prefab (JOBS.md S0), the camera and its target, the HUD objects that the
// player's brain finds, and one of each level object that the player's jobs need.
using UnityEngine;

public static partial class Scenes
{
	static T Add<T>(string name, GameObject parent = null, string tag = null) where T : Component
	{
		return Make(name, parent, tag).AddComponent<T>();
	}

	static GameObject Box(string name, string tag, Vector3 position, Vector3 size, int layer = 0)
	{
		GameObject box = Make(name, null, tag);
		box.layer = layer;
		box.transform.position = position;
		box.transform.localScale = size;
		box.AddComponent<BoxCollider>();
		box.AddComponent<MeshRenderer>();
		return box;
	}

	/// <summary>MainPlayer with PlayerAvatar (the brains and their components) and the ixveto model.</summary>
	public static GameObject Player(Vector3 position)
	{
		GameObject main = Make("MainPlayer");
		main.transform.position = position;
		Add<ParticleSystem>("Particle_Prefab_Ixveto_Smoke", main);

		GameObject avatar = Make("PlayerAvatar", main, "PLAYER");
		avatar.layer = 8;
		CharacterController controller = avatar.AddComponent<CharacterController>();
		controller.radius = 0.4f;
		controller.height = 1.8f;
		avatar.AddComponent<CharacterControllerNavigation>();
		avatar.AddComponent<RootMotionController>();
		avatar.AddComponent<MoveWithPlatform>();
		CombatComponent combat = avatar.AddComponent<CombatComponent>();
		combat.m_nearCombatDistance = 2.5f;
		combat.m_mediumCombatDistance = 7f;
		combat.m_currentWeaponSphereRadius = 1f;
		combat.m_currentWeaponSphereOffsetLeft = new Vector3(-1, 1, 0);
		combat.m_currentWeaponSphereOffsetRight = new Vector3(1, 1, 0);
		avatar.AddComponent<DamageComponent>().currentDamage = 100;
		avatar.AddComponent<HitComponent>().hitPoint = 100;
		avatar.AddComponent<PlayerExtrinsicEventsManager>();
		avatar.AddComponent<Component_Interaction>();
		avatar.AddComponent<MainPlayerScoreComponent>();
		avatar.AddComponent<DestroyerComponent>();
		avatar.AddComponent<DebugTimeController>();
		avatar.AddComponent<ShrinkTimeComponent>();
		avatar.AddComponent<SlotSystemComponent>();
		avatar.AddComponent<TimeController>();
		ObjectPool pool = avatar.AddComponent<ObjectPool>();
		pool.objectPrefabs = new[] { Host.Prefab("Shuriken") };
		PlayerActionsBrain brain = avatar.AddComponent<PlayerActionsBrain>();
		avatar.AddComponent<PlayerControlEventsBrain>();
		avatar.AddComponent<PlayerHitComponentOnHitScript>();
		avatar.GetComponent<HitComponent>().on_hit_script_ = avatar.GetComponent<PlayerHitComponentOnHitScript>();
		GameObject managers = Make("Managers", avatar);
		managers.AddComponent<Managers>();
		GameObject music = Make("MusicsManager", managers);
		AudioSource musicSource = music.AddComponent<AudioSource>();
		musicSource.clip = new AudioClip { name = "LevelMusic" };
		musicSource.playOnAwake = false;
		music.AddComponent<AudioLowPassFilter>();
		music.AddComponent<MusicsManager>();

		GameObject model = Make("ixveto", avatar);
		Model(model, "ixveto");
		model.AddComponent<ParticlesInterface>();
		model.AddComponent<SoundInterface>().soundComponent = model.AddComponent<SoundComponent>();
		model.AddComponent<TrailInterface>();
		WeaponEnabledManagerComponent weapons = model.AddComponent<WeaponEnabledManagerComponent>();
		weapons.m_weaponOwnerGameObject = avatar;
		weapons.weaponCollisionComponentLeft = Weapon("WeaponLeft", model, CombatComponent.Direction.Left);
		weapons.weaponCollisionComponentRight = Weapon("WeaponRight", model, CombatComponent.Direction.Right);
		model.AddComponent<AnimationEventsManagerComponent>();
		model.AddComponent<ShrinkTimeInterface>();
		Add<TrailRenderer>("Trail", model);
		model.AddComponent<SkinnedMeshRenderer>();
		Make("ixveto", model).AddComponent<SkinnedMeshRenderer>();
		Add<InteractiveCloth>("koru_cloth", model);
		model.AddComponent<ClothFixer>();

		GameObject hand = Chain(model, "Bip001", "Bip001 Spine", "Bip001 Spine1", "Bip001 L Clavicle", "Bip001 L UpperArm", "Bip001 L Forearm", "Bip001 L Hand");
		brain.kusari_gama_game_objects_array = new GameObject[5];
		for (int i = 1; i <= 5; i++) brain.kusari_gama_game_objects_array[i - 1] = hand = Make("Bip001 Kusarigama" + i, hand);
		brain.kusari_gama_skinned_mesh_renderer_ = Add<SkinnedMeshRenderer>("kusarigama", model);
		GameObject rightHand = Chain(model.transform.Find("Bip001/Bip001 Spine/Bip001 Spine1").gameObject, "Bip001 R Clavicle", "Bip001 R UpperArm", "Bip001 R Forearm", "Bip001 R Hand");
		GameObject prop = Make("Bip001 Prop1", rightHand);
		Add<ParticleSystem>("Particle_Prefab_SwordClash", prop);
		Add<ParticleSystem>("Particle_Prefab_RunAttack_Sparkle", prop);
		Make("Scroll_End", rightHand).SetActive(false);

		Make("root_motion", model);
		GameObject particles = Make("ParticlesObject", avatar);
		foreach (string p in new[] { "Particle_Prefab_Ixveto_Wallslide", "Particle_Prefab_ixveto_Dive_02", "ParticleSystem_AirDash_test_03", "ParticleSystem_AirDash_test_03_-x" })
			Add<ParticleSystem>(p, particles);
		return main;
	}

	/// <summary>"EndLevelScreen": its inactive panel opens when the level ends (PauseMenuController's EndLevelStats).</summary>
	static void EndLevelScreen()
	{
		GameObject screen = Make("EndLevelScreen");
		screen.transform.position = UIPosition + new Vector3(0, -100, 0);
		GameObject panel = Make("EndLevelPanel", screen);
		panel.AddComponent<UICamera>();
		StarManager stars = Add<StarManager>("Stars", panel);
		stars.gameObject.AddComponent<SoundComponent>();
		GameObject[] star = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			star[i] = Make("Star" + (i + 1), stars.gameObject);
			star[i].AddComponent<UISprite>().spriteName = "Star";
			Anim(star[i], "Star_Shine");
			Add<ParticleSystem>("Particle_Prefab_Orb_Released", star[i]);
		}
		stars.star1 = star[0]; stars.star2 = star[1]; stars.star3 = star[2];
		Add<LevelParTimeViewer>(Label("ParTime", panel, ""));
		ItemCounter orbs = Add<ItemCounter>("Orbs", panel);
		orbs.ItemType = GeneralEnums.CollectableTypes.Orb;
		Label("Found", orbs.gameObject, "");
		KanjiDisplayer kanji = Add<KanjiDisplayer>("Kanji", panel);
		kanji.ItemType = GeneralEnums.CollectableTypes.Kanji;
		kanji.Kanji1 = Add<UISprite>("Kanji1", kanji.gameObject);
		kanji.Kanji2 = Add<UISprite>("Kanji2", kanji.gameObject);
		kanji.Kanji1.spriteName = kanji.Kanji2.spriteName = "Icon_Kanji";
		Add<ContinueButton>(Button("ContinueButton", panel));
		Add<TryAgainButton>(Button("TryAgainButton", panel));
		Add<GotoMainMenuButton>(Button("MenuButton", panel));
		GameObject replay = Make("EndLevelRecording", panel);
		replay.AddComponent<EndLevelRecordingUIManager>();
		Add<WatchReplayButton>(Button("WatchReplayButton", replay)).gameObject.AddComponent<UITexture>();
		Add<ShowShareModal>(Button("ShareButton", replay));
		EndLevelScreenManager manager = Add<EndLevelScreenManager>("EndLevelScreenManager", panel);
		manager.starManager = stars;
		manager.orbCounter = orbs;
		manager.kanjiDisplayer = kanji;
		panel.SetActive(false);
	}

	static WeaponCollisionComponent Weapon(string name, GameObject parent, CombatComponent.Direction direction)
	{
		WeaponCollisionComponent weapon = Add<WeaponCollisionComponent>(name, parent);
		weapon.m_direction = direction;
		weapon.enabled = false;
		return weapon;
	}

	static GameObject Chain(GameObject parent, params string[] names)
	{
		foreach (string name in names)
		{
			Transform t = parent.transform.Find(name);
			parent = t != null ? t.gameObject : Make(name, parent);
		}
		return parent;
	}

	// What each level holds beside the common part: Level1_1 the player's moves, Level1_2 the enemies,
	// Level1_3 the level objects, chapter 2 the arena waves.
	static partial void EnemyLevel();
	static partial void ObjectsLevel();
	static partial void ArenaLevel();

	/// <summary>Level2_2: the player's level, the player read by the touch-only tutorial input brain
	/// (PlayerControlEventsBrainTutorial); the other input brain stays on the avatar, disabled.</summary>
	static void TutorialInputLevel()
	{
		PlayerLevel();
		GameObject avatar = GameObject.Find("MainPlayer/PlayerAvatar");
		avatar.GetComponent<PlayerControlEventsBrain>().enabled = false;
		avatar.AddComponent<PlayerControlEventsBrainTutorial>();
	}

	static void PlayerLevel()
	{
		Checkpoint(new Vector3(0, 1, 0), true);
		Checkpoint(new Vector3(8, 1, 0), false);
		Box("Wall", "WALL", new Vector3(14, 5, 0), new Vector3(1, 10, 4));
		JumpPad(new Vector3(-8, 0.25f, 0), new Vector3(-9, 5, 0));
		Box("LedgeWall", "WALL", new Vector3(-18, 2, 0), new Vector3(2, 4, 4));
		Box("LedgeTop", "GROUND", new Vector3(-22, 3.75f, 0), new Vector3(10, 0.5f, 4));
		Edge(new Vector3(-17, 4, 0), EdgeComponent.EdgeDirection.right, EdgeComponent.EdgeType.wallEdge);
		Tutorials();
		GameObject spikes = Box("Spikes", "Untagged", new Vector3(-24, 4.25f, 0), new Vector3(1, 0.5f, 4));
		spikes.collider.isTrigger = true;
		spikes.AddComponent<DamageComponent>();
		spikes.AddComponent<EnvironmentWeapon_HitThenRespawn>().m_damagePerHit = 10;
		GameObject liftObject = Make("Lift", null, "MOVING");
		liftObject.transform.position = new Vector3(-32, 0.25f, 0);
		liftObject.AddComponent<BoxCollider>().size = new Vector3(4, 0.5f, 4);
		MovingComponent lift = liftObject.AddComponent<MovingComponent>();
		lift.m_moveVector = new Vector3(0, 3, 0);
		lift.m_speed = 2;
		lift.m_delay = 1;
		TutorialFights();
		Exit(new Vector3(-19.75f, 1, 0), new Vector3(0.5f, 2, 4));
	}

	/// <summary>Under the ledge, past the spikes: the scripted fights that teach the attack, each behind a trigger
	/// that locks the combat. The first is finished from behind; the second stops time until the player strikes.</summary>
	static void TutorialFights()
	{
		Add<MovementSlotOwnerComponent>("MovementSlotOwner");
		GameObject unaware = BaseEnemyArena(new Vector3(-25.5f, EnemyHeight / 2, 0), Brain_BaseEnemyArena.BaseEnemyInitialEventsEnum.PATROL_INPLACE_RIGHT);
		TutorialTrigger<TutorialCombatStealthCombatDisablerScript>("StealthTutorialLock", -28);
		TutorialTrigger<TutorialCombatStealthCombatPushEventToBrainScript>("StealthTutorialStart", -27.25f).tutorial_selected_enemy_ = unaware.GetComponent<EnemyBrainTemplate>();
		GameObject fighter = BaseEnemyArena(new Vector3(-21.5f, EnemyHeight / 2, 0), Brain_BaseEnemyArena.BaseEnemyInitialEventsEnum.PATROL_INPLACE_RIGHT);
		TutorialTrigger<TutorialCombat1WCTutorialCombatDisablerScript>("CombatTutorialLock", -24);
		TutorialTrigger<TutorialCombat1WCTutorialStopForEnemyActionScript>("CombatTutorialStart", -23.5f).tutorial_enemy_ = fighter.GetComponent<EnemyBrainTemplate>();
	}

	static T TutorialTrigger<T>(string name, float x) where T : Script_SuperType
	{
		TriggerComponent trigger = Trigger(name, new Vector3(x, 1.5f, 0), null);
		T script = trigger.gameObject.AddComponent<T>();
		trigger.m_onEnterScript = script;
		return script;
	}

	/// <summary>The level's exit: a trigger whose environment weapon (no damage) hands the player LEVEL_COMPLETED.</summary>
	public static void Exit(Vector3 position, Vector3 size)
	{
		GameObject exit = Make("LevelExit");
		exit.transform.position = position;
		exit.transform.localScale = size;
		exit.AddComponent<BoxCollider>().isTrigger = true;
		exit.AddComponent<DamageComponent>();
		exit.AddComponent<EnvironmentWeapon_OnTriggerEnter>().m_event = "LEVEL_COMPLETED";
	}

	static TriggerComponent Trigger(string name, Vector3 position, Script_SuperType script)
	{
		GameObject t = Make(name);
		t.transform.position = position;
		t.transform.localScale = new Vector3(0.5f, 3, 4);
		t.AddComponent<BoxCollider>().isTrigger = true;
		TriggerComponent trigger = t.AddComponent<TriggerComponent>();
		trigger.m_playerCollisionEnabled = true;
		trigger.m_singleUse = true;
		trigger.m_onEnterScript = script;
		return trigger;
	}

	/// <summary>On the ledge: a trigger locks the moves, the jump tutorial shows its text and unlocks the jump.</summary>
	static void Tutorials()
	{
		Make("LanguageText").AddComponent<LanguageTextComponent>();
		GameObject view = Make("TutorialCamera");
		view.transform.position = UIPosition + new Vector3(0, 100, 0);
		TutorialCamera camera = view.AddComponent<TutorialCamera>();
		camera.tutorialCam = view.AddComponent<Camera>();
		camera.tutorialLable = Add<UILabel>("TutorialName", view);
		camera.tutorialText = Add<UILabel>("TutorialText", view);
		camera.tutorialTexture = Add<UITexture>("TutorialTexture", view);
		camera.tutorialTexture.gameObject.AddComponent<BoxCollider>();
		camera.tutorialTexture.gameObject.AddComponent<TutorialClick>();
		camera.tutorialDividerLine = Add<UITiledSprite>("DividerLine", view);

		GameObject lockControls = Make("LockControls");
		lockControls.transform.position = new Vector3(-18.5f, 5.5f, 0);
		lockControls.transform.localScale = new Vector3(0.5f, 3, 4);
		lockControls.AddComponent<BoxCollider>().isTrigger = true;
		lockControls.AddComponent<CutsceneLockControls>();

		GameObject jump = Make("JumpTutorial");
		TutorialTest tutorial = jump.AddComponent<TutorialTest>();
		tutorial.tutorialNameEnum = LanguageTextComponent.TutorialNameEnum.Jump;
		tutorial.tutorialCamera = camera;
		tutorial.cameraTexture = camera.tutorialTexture;
		tutorial.tutorialTexture = new Texture2D { name = "JumpTutorial" };
		jump.AddComponent<TutorialComponent>().Feature = "Jump";
		Trigger("JumpTutorialStart", new Vector3(-19.5f, 5.5f, 0), Make("StartScript").AddComponent<StartTutorialTriggerScript>()).m_onEnterScript.GetComponent<StartTutorialTriggerScript>().tutorial = tutorial;
		Trigger("JumpTutorialEnd", new Vector3(-21.5f, 5.5f, 0), Make("EndScript").AddComponent<EndTutorialTriggerScript>()).m_onEnterScript.GetComponent<EndTutorialTriggerScript>().tutorial = tutorial;
	}

	public static Checkpoint Checkpoint(Vector3 position, bool levelStart)
	{
		GameObject c = Make(levelStart ? "StartCheckpoint" : "Checkpoint");
		c.transform.position = position;
		c.transform.localScale = new Vector3(1, 2, 4);
		c.AddComponent<BoxCollider>().isTrigger = true;
		Checkpoint checkpoint = c.AddComponent<Checkpoint>();
		checkpoint.StartLevelCheckpoint = levelStart;
		return checkpoint;
	}

	/// <summary>A jump pad: its trigger runs JumpPadOnTriggerEnterScript; it throws the player toward its DirectionPoint.</summary>
	public static JumpPad JumpPad(Vector3 position, Vector3 directionPoint)
	{
		GameObject pad = Make("JumpPad");
		pad.transform.position = position;
		pad.AddComponent<BoxCollider>().isTrigger = true;
		((BoxCollider)pad.collider).size = new Vector3(1.5f, 0.5f, 2);
		JumpPad jumpPad = pad.AddComponent<JumpPad>();
		jumpPad.normal_jump_speed_ = 15;
		TriggerComponent trigger = pad.AddComponent<TriggerComponent>();
		trigger.m_playerCollisionEnabled = true;
		trigger.m_onEnterScript = pad.AddComponent<JumpPadOnTriggerEnterScript>();
		Make("DirectionPoint", pad).transform.position = directionPoint;
		GameObject model = Make("JumpPadModel", pad);
		Anim(model, "jump_pad_action");
		model.AddComponent<SoundComponent>().soundGroups = new[] { new SoundGroup { sounds = new[] { new AudioClip { name = "jump_pad" } } } };
		return jumpPad;
	}

	public static EdgeComponent Edge(Vector3 position, EdgeComponent.EdgeDirection direction, EdgeComponent.EdgeType type)
	{
		GameObject e = Make("Edge", null, "EDGE");
		e.transform.position = position;
		e.AddComponent<BoxCollider>().isTrigger = true;
		EdgeComponent edge = e.AddComponent<EdgeComponent>();
		edge.m_edgeDirection = direction;
		edge.m_edgeType = type;
		edge.m_enabled = true;
		return edge;
	}

	static void BuildLevel()
	{
		Make("Level");
		Add<CheckpointSystemComponent>("CheckpointSystem");
		Add<Moga_ControllerManager>("MogaControllerManager");

		PlayerFollowerComponent target = Add<PlayerFollowerComponent>("MainCameraTarget");
		GameObject camera = Make("MainCamera", null, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraFadeComponent>();
		MainCameraComponent follow = camera.AddComponent<MainCameraComponent>();
		follow.m_mainCameraTraget = target;
		follow.m_moveSpeed = 10;

		// NGUI's screens stand far from the level, where their colliders meet nothing of it.
		GameObject hud = Make("LevelPlayerHUD", null, "LEVELPLAYERHUD");
		hud.transform.position = UIPosition;
		Add<Camera>("Camera", hud);
		PlayerHUDComponent hp = hud.AddComponent<PlayerHUDComponent>();
		hp.player_hud_hp_node_game_objects_array_ = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			GameObject node = Make("HPNode" + (i + 1), hud);
			node.AddComponent<UISprite>().spriteName = "hp_node";
			TweenAlpha fade = node.AddComponent<TweenAlpha>();
			fade.duration = 0.5f;
			fade.enabled = false;
			hp.player_hud_hp_node_game_objects_array_[i] = node;
		}
		Add<PauseGameButton>(Button("PauseButton", hud));
		// Recording (Everyplay): the record button and its blinking indicator, shown only with recording on.
		GameObject recording = Make("InGameRecording", hud);
		recording.AddComponent<InGameRecordingUIManager>();
		Add<StartStopRecording>(Button("RecordButton", recording)).intervalTime = 0.5f;
		Add<RecordIndicator>(Label("RecordIndicator", recording, "REC"));
		Make("RecordOnLevel").AddComponent<StartRecordOnLevel>();
		EndLevelScreen();
		Add<DebugLevelName>(Label("LevelName", hud, ""));
		Add<LevelTimeManager>(Label("Timer", hud, "00:00:0"));
		Add<OrbCounterComponent>(Label("OrbCounter", hud, "0%")).tag = "ORBCOUNTER";
		GameObject kanji = Make("Kanji1", hud, "KANJILIGHTER");
		kanji.AddComponent<UISprite>().spriteName = "kanji_hud_off";
		UISprite kanji2 = Add<UISprite>("Kanji2", hud);
		kanji2.spriteName = "kanji_hud_off";
		kanji.AddComponent<KanjiLighter>().Kanji2 = kanji2;

		GameObject pad = Make("VirtualGamepad", Make("LevelRequirements"), "VIRTUALCONTROLLER");
		VirtualGamepad gamepad = pad.AddComponent<VirtualGamepad>();
		Add<Camera>("Camera", pad);
		gamepad.left = Add<UISprite>("Left", pad);
		gamepad.right = Add<UISprite>("Right", pad);
		gamepad.attack = Add<UISprite>("Attack", pad);
		gamepad.jump = Add<UISprite>("Jump", pad);

		Player(new Vector3(0, 0.9f, 0));
		Box("Ground", "GROUND", new Vector3(0, -0.5f, 0), new Vector3(60, 1, 4));
	}
}
