using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level objects of Level1_3 (example/LevelObjects.cs), loaded as the level buttons load it and
/// played with the gamepad; one test a job (JOBS.md Part 3), then the rules they rest on.</summary>
public class LevelObjectTests : GameTest
{
	public LevelObjectTests() { Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", "SHIELD"); }

	/// <summary>Level1_3 as the level buttons load it, on settings made before it loads.</summary>
	void Load(Action<GameSetting> settings = null)
	{
		if (settings == null) { Level(0, 2); return; }
		Start();
		GameObject gc = GameObject.FindWithTag("GAMECONTROLLER");
		settings(gc.GetComponent<GameSetting>());
		gc.GetComponent<PauseMenuController>().CurrentLevel = gc.GetComponent<GameLevelManager>().Worlds[0].levels[2];
		Host.Frame(20);
	}

	static GameObject O(string path) { return GameObject.Find(path); }
	static T C<T>(string path) where T : Component { return O(path).GetComponent<T>(); }
	// The player's feet (the avatar's pivot is the centre of its 1.8 high capsule).
	static Vector3 Player { get { return PlayerActionsBrain.main_.transform.position - new Vector3(0, 0.9f, 0); } }
	static Vector3 At(string path) { return O(path).transform.position; }
	static bool Playing(GameObject go, string clip) { return go.GetComponentsInChildren<AudioSource>().Any(a => a.isPlaying && a.clip.name == clip); }
	static GameObject Child(string path, string name) { return O(path).transform.Find(name).gameObject; }
	static bool Near(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.15f; }
	static bool Shown(string path) { return O(path).renderer.enabled && O(path).collider.enabled; }

	/// <summary>Set-up: the player put down beside an object, the camera snapped on it as after a respawn.</summary>
	static void PutPlayer(float x, float y = 0)
	{
		PlayerActionsBrain.main_.transform.position = new Vector3(x, y + 0.9f, 0);
		Camera.main.GetComponent<MainCameraComponent>().ForceSetCameraOnPlayer();
	}

	void Run(string side, int frames) { Type("press JOYSTICK_01_" + side, "frames " + frames, "release JOYSTICK_01_" + side); }
	string Look() { return Type("look"); }
	void Wait(float seconds) { Type("seconds " + seconds); }
	void WaitUntil(float levelTime) { Wait(levelTime - Time.timeSinceLevelLoad); }

	// ---- L1-L4: trigger scripts, checkpoints, orbs, kanji

	[Fact]
	public void L1_TheTriggersRunTheirScriptOnceOrEachTime()
	{
		Load();
		ParticleSystem birds = C<ParticleSystem>("BirdsTrigger/Birds");
		AudioSource music = C<AudioSource>("MainPlayer/PlayerAvatar/Managers/MusicsManager");
		Run("Right", 48);
		Assert.True(birds.isPlaying);
		Assert.False(C<TriggerComponent>("BirdsTrigger").m_enabled);
		Assert.Equal("forest_theme", music.clip.name);
		Assert.True(music.isPlaying && music.loop);

		birds.Stop();
		music.Stop();
		Run("Left", 40);
		Run("Right", 40);
		Assert.False(birds.isPlaying);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void L2_DyingAfterACheckpointPutsTheLevelObjectsBackAsTheyWereThere()
	{
		Load();
		Run("Right", 130);
		Assert.True(O("Checkpoint1/checkpoint_obj").animation.IsPlaying("checkpoint_obj_idle"));
		Assert.Contains("label OrbCounter: 40%", Look());
		PutPlayer(21, 3.2f);
		Wait(1.5f);
		Assert.True(At("FallingPlatform").y < 0);
		PutPlayer(-1);
		Run("Left", 10);
		Assert.Contains("sprite Kanji2: kanji_hud_on", Look());

		PutPlayer(110);
		Run("Right", 20);
		Wait(1);
		Assert.InRange(Player.x, 17.5f, 18.5f);
		Assert.Equal(3.5f, At("FallingPlatform").y, 3);
		Assert.True(C<TriggerComponent>("FallingPlatform").m_enabled);
		Assert.NotNull(O("KanjiPickup2"));
		string look = Look();
		Assert.Contains("sprite Kanji1: kanji_hud_on", look);
		Assert.Contains("sprite Kanji2: kanji_hud_off", look);
		Assert.Contains("label OrbCounter: 40%", look);
	}

	[Fact]
	public void L3_OrbsAreCountedAndFlyToThePlayerEachWithTheNextNote()
	{
		Load();
		GameObject[] orbs = { O("Orbs/Orb1"), O("Orbs/Orb2"), O("Orbs/Orb3"), O("Orbs/KingOrb") };
		Run("Right", 70);
		Assert.Contains("label OrbCounter: 30%", Look());
		Assert.True(orbs[0].transform.position.x > 8);
		Wait(0.5f);
		// each orb that reaches the player plays the next note
		Assert.Equal(new[] { "orb_note_1", "orb_note_2", "orb_note_3" }, orbs.Take(3).SelectMany(o => o.GetComponentsInChildren<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name)).OrderBy(n => n));
		Assert.True(orbs[0].transform.Find("Particle_Prefab_Orb_Released").particleSystem.isPlaying);

		Run("Right", 15);
		Assert.Contains("label OrbCounter: 40%", Look());
		Assert.True(orbs[3].GetComponent<KingOrbComponent>().collected);
		Wait(4);
		Assert.All(orbs, orb => Assert.False(orb.activeSelf));
	}

	[Fact]
	public void L4_KanjiLightTheirHudKanji()
	{
		Load();
		Assert.True(C<Light>("KanjiPickup1").enabled);
		Run("Right", 100);
		Assert.Null(O("KanjiPickup1"));
		Assert.Contains("sprite Kanji1: kanji_hud_on", Look());
		PutPlayer(-1);
		Run("Left", 10);
		Assert.Contains("sprite Kanji2: kanji_hud_on", Look());
	}

	// ---- L5-L11: platforms, jump pad, edges

	[Fact]
	public void L5_TheFallingPlatformFallsUnderThePlayerAfterItsDelay()
	{
		Load();
		PutPlayer(21.5f, 3.1f);
		Wait(0.4f);
		Assert.Equal(3.5f, At("FallingPlatform").y, 3);
		Assert.InRange(Player.y, 2.9f, 3.1f);
		Wait(0.6f);
		Assert.True(At("FallingPlatform").y < 2);
		Wait(2);
		Assert.False(C<MovingComponent>("FallingPlatform").enabled);
		Assert.Equal(0, Player.y, 1);
	}

	[Fact]
	public void L6_TheBreakingPlatformBreaksUnderThePlayerAndComesBack()
	{
		Load();
		PutPlayer(27.5f, 3.1f);
		Wait(0.3f);
		Assert.True(Shown("BreakingPlatform/BreakingPlatformGround"));
		Wait(0.4f);
		Assert.False(Shown("BreakingPlatform/BreakingPlatformGround"));
		Wait(0.5f);
		Assert.Equal(0, Player.y, 1);
		Wait(1.5f);
		Assert.True(Shown("BreakingPlatform/BreakingPlatformGround"));
		Assert.True(C<BoxCollider>("BreakingPlatform").enabled);
	}

	[Fact]
	public void L7_TheVanishingPlatformFadesUnderThePlayerTheTimedOneBlinks()
	{
		Load();
		PutPlayer(33.5f, 3.1f);
		Wait(0.5f);
		Assert.InRange(O("VanishingPlatform").renderer.material.color.a, 0.3f, 0.7f);
		Wait(0.6f);
		Assert.False(Shown("VanishingPlatform"));
		Wait(0.4f);
		Assert.Equal(0, Player.y, 1);
		Wait(0.6f);
		Assert.True(Shown("VanishingPlatform"));

		Assert.False(Shown("TimeBasedPlatform"));
		Wait(1);
		Assert.True(Shown("TimeBasedPlatform"));
	}

	[Fact]
	public void L8_TriggersStartTheMovingPlatformAndTheLiftTheKeyOpensTheDoorSpikesFall()
	{
		Load();
		PutPlayer(44);
		Run("Right", 20);
		Assert.Equal(48, At("MovingPlatform").x, 3);
		Wait(2);
		Assert.InRange(At("MovingPlatform").x, 50, 53);
		Wait(4);
		Assert.InRange(At("MovingPlatform").x, 50, 53);
		PutPlayer(54);
		Run("Right", 20);
		Wait(1);
		Assert.True(At("Lift").y > 1);

		PutPlayer(-8);
		Run("Left", 20);
		Wait(2);
		Assert.Equal(-2, At("Door").y, 1);
		Assert.True(Playing(O("Door"), "door_grind"));
		Run("Right", 20);
		Wait(2);
		Assert.Equal(2, At("Door").y, 1);

		PutPlayer(60);
		Run("Right", 20);
		Wait(0.5f);
		Assert.Contains("Respawn", States<PlayerActionsBrain>());
	}

	[Fact]
	public void L8_TheDoorClosesWhenTheKeyIsLetGoWhileItStillOpens()
	{
		Load();
		PutPlayer(-8);
		Run("Left", 20);
		Run("Right", 20);
		Wait(5);
		Assert.Equal(2, At("Door").y, 1);
	}

	[Fact]
	public void L8_TheMovingPlatformCarriesThePlayerAtHisOwnSize()
	{
		Load();
		PutPlayer(44);
		Run("Right", 20);
		PutPlayer(48, 3);
		Wait(2);
		Assert.Equal("MovingPlatform", PlayerActionsBrain.main_.transform.parent.parent.name);
		Assert.True(Near(PlayerActionsBrain.main_.transform.lossyScale, Vector3.one));
		Assert.InRange(Player.x, 50, 53);
		Assert.Equal(3, Player.y, 1);
	}

	[Fact]
	public void L9_SwingingUnbalanceSeesawAndConveyor()
	{
		Load();
		Vector3 swing = At("SwingingPlatform");
		Type("frames 30");
		Assert.NotEqual(swing, At("SwingingPlatform"));

		PutPlayer(77, 3.1f);
		Wait(0.5f);
		Assert.InRange(O("UnbalancePlatform").transform.eulerAngles.z, 345, 352);

		Assert.InRange(O("Seesaw").transform.eulerAngles.z, 300, 359);

		PutPlayer(89);
		Wait(1);
		Assert.InRange(Player.x, 91.5f, 92.5f);
	}

	[Fact]
	public void L10_TheJumpPadThrowsThePlayerEachTimeHeStepsOnIt()
	{
		Load();
		PutPlayer(94);
		Run("Right", 10);
		Assert.Contains("JumpPadNormal", States<PlayerActionsBrain>());
		Assert.True(O("JumpPad/JumpPadModel").animation.IsPlaying("jump_pad_action"));
		Assert.True(Playing(O("JumpPad"), "jump_pad"));
		Type("frames 20");
		Assert.True(Player.y > 3 && Player.x > 96);

		Type("frames 90");
		Assert.Contains("Stand", States<PlayerActionsBrain>());
		PutPlayer(94);
		Run("Right", 10);
		Assert.Contains("JumpPadNormal", States<PlayerActionsBrain>());
	}

	[Fact]
	public void L11_JumpingAtTheLedgeHangsFromItsEdge()
	{
		Load();
		PutPlayer(103);
		Type("press JOYSTICK_01_Right", "press JOYSTICK_01_Jump", "frames 5", "release JOYSTICK_01_Jump", "frames 30");
		Assert.Contains("WallEdgeHangControlsEnabled", States<PlayerActionsBrain>());
		Assert.True(Near(O("Edge").GetComponent<EdgeComponent>().GetSyncPosition(), PlayerActionsBrain.main_.transform.position));
	}

	// ---- T1-T3: hazards

	[Fact]
	public void T1_TheWallBladeAndTheBombHitThePlayerWhoRespawns()
	{
		Load();
		PutPlayer(110);
		Run("Right", 20);
		Assert.Contains("Respawn", States<PlayerActionsBrain>());
		Wait(1);
		Assert.Equal(0, Player.x, 1);

		PutPlayer(140);
		Run("Right", 20);
		Assert.Contains("HitThenRespawnLeft", States<PlayerActionsBrain>());
		Assert.Equal(90, PlayerActionsBrain.main_.GetComponent<HitComponent>().hitPoint);
		Assert.True(C<TweenAlpha>("LevelPlayerHUD/HPNode10").enabled);
		Assert.False(Child("FloatingBomb", "FloatingBombModel").activeSelf);
		Assert.True(C<ParticleSystem>("FloatingBomb/Explosion").isPlaying);
	}

	[Fact]
	public void T1_TheWallBladeSlicesAnEnemyThatWalksIntoIt()
	{
		Load();
		PutPlayer(186);
		var enemy = (Brain_BaseEnemyArena)UnityEngine.Object.FindObjectOfType(typeof(Brain_BaseEnemyArena));
		for (int i = 0; i < 60 && !Shell.ActiveStates(enemy).Any(s => s.StartsWith("Slice")); i++) Type("frames 5");
		Assert.Contains(Shell.ActiveStates(enemy), s => s.StartsWith("SliceVertical"));
	}

	[Fact]
	public void T2_PunchTrapsStrikeOnTheirClockAndHitThePlayer()
	{
		Load();
		GameObject trap = O("PunchTrap");
		EnvironmentWeapon_OnTriggerStay weapon = C<EnvironmentWeapon_OnTriggerStay>("PunchTrap/PunchTrapWeapon");
		WaitUntil(1.6f);
		Assert.True(trap.animation.IsPlaying("env_punch_trap_shake_copy"));
		WaitUntil(2.6f);
		Assert.True(trap.animation.IsPlaying("env_punch_trap_going_up_copy"));
		Assert.Equal(1, weapon.weaponCollisionEnabled);
		WaitUntil(4);
		Assert.True(trap.animation.IsPlaying("env_punch_trap_going_down_copy"));
		Assert.Equal(0, weapon.weaponCollisionEnabled);
		WaitUntil(5.95f);
		PutPlayer(114);
		Run("Right", 15);
		Assert.Contains("Respawn", States<PlayerActionsBrain>());
		Wait(2);

		PutPlayer(119);
		Run("Right", 12);
		Wait(1.3f);
		Assert.Contains("HitThenRespawnRight", States<PlayerActionsBrain>());
		Assert.True(Playing(O("PunchingHorizontal"), "punch_dark_out"));
	}

	[Fact]
	public void T3_TheLaserDropsTheCrusherTheRockShakesTimeSlowsTheAreaEffectStrikesOnce()
	{
		Load();
		Assert.Equal(10.5f, C<BoxCollider>("LaserSensor/LaserBeam").size.x, 2);   // to the punching trigger's face at 120.5
		PutPlayer(124);
		Run("Right", 8);
		Wait(1);
		Assert.Equal(0.5f, At("LaserCrusher").y, 2);

		PutPlayer(132);
		Run("Right", 8);
		Wait(0.4f);
		Assert.InRange(Time.timeScale, 0.25f, 0.9f);
		Wait(0.6f);
		Assert.True(Playing(O("ShakingRock"), "rumble"));
		Wait(2);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Playing(O("ShakingRock"), "rumble"));
		Assert.Equal(Quaternion.identity, O("ShakingRock").transform.rotation);

		PutPlayer(136);
		Run("Right", 8);
		AreaEffectComponent effect = C<AreaEffectComponent>("AreaEffectTrap/AreaEffect");
		int struck = 0;
		for (int i = 0; i < 90; i++) { Type("frames 1"); if (effect.enabled) struck++; }
		Assert.Equal(1, struck);
	}

	// ---- D1: destructibles

	[Fact]
	public void D1_DestructiblesBreakByWeaponBySpeedAndByTriggerAndComeBack()
	{
		Load();
		DestructibleParentTrigger wall = C<DestructibleParentTrigger>("DestructibleWall");
		GameObject[] pieces = { O("DestructibleWall/DestructibleWallPiece1"), O("DestructibleWall/DestructibleWallPiece2"), O("DestructibleWall/DestructibleWallPiece3") };
		PutPlayer(147);
		Run("Right", 10);
		Type("key JOYSTICK_01_Attack", "frames 20");
		Assert.All(pieces, p => Assert.False(p.rigidbody.isKinematic || p.GetComponent<DestructionScript>().enabled));
		Assert.True(C<ParticleSystem>("DestructibleWall/Particle_Prefab_Destruction").isPlaying);
		Assert.False(wall.isDestroyed());

		PutPlayer(110);
		Run("Right", 20);
		Wait(2);
		Assert.Equal(new Vector3(150, 1.5f, 0), pieces[1].transform.position);
		Assert.All(pieces, p => Assert.True(p.rigidbody.isKinematic && p.layer == LayerMask.NameToLayer("DESTRUCTIBLE_NORMAL")));

		PutPlayer(145);
		Type("frames 10", "press JOYSTICK_01_Right", "frames 5", "press JOYSTICK_01_Jump", "frames 5", "release JOYSTICK_01_Jump", "frames 5",
			"press JOYSTICK_01_AirDash", "frames 3", "release JOYSTICK_01_AirDash", "frames 20", "release JOYSTICK_01_Right");
		Assert.True(wall.isDestroyed());
		Assert.True(pieces[0].collider.isTrigger);
		Assert.True(Player.x > 151);

		PutPlayer(-5);
		Run("Left", 20);
		Assert.False(O("DestructibleStack/DestructibleStackPiece1").rigidbody.isKinematic);
		Run("Left", 60);
		Assert.True(Player.x < -11.8);                                        // at the door: its debris (layer Destroyed) stops nobody
	}

	// ---- C1-C3: camera

	[Fact]
	public void C1_TheCameraLeadsThePlayerZonesAndZoomMoveAndLockIt()
	{
		Load();
		Transform target = O("MainCameraTarget").transform, camera = O("MainCamera").transform;
		Run("Right", 30);
		Wait(3);
		Assert.True(Near(PlayerActionsBrain.main_.transform.position + new Vector3(3, 1, 0), target.position));
		Assert.True(Vector3.Distance(camera.position, target.position) < 0.1f);
		Run("Left", 5);
		Wait(3);
		Assert.Equal(Player.x - 3, target.position.x, 1);

		PlayerFollowerComponent follower = target.GetComponent<PlayerFollowerComponent>();
		PutPlayer(152);
		Type("press JOYSTICK_01_Right", "frames 15");
		Assert.Equal(5, follower.cameraLead);
		Assert.Equal(-18, target.position.z);
		Type("frames 25", "release JOYSTICK_01_Right");
		Wait(3);
		Assert.True(Near(new Vector3(Player.x + follower.cameraLead, 5, -12), target.position));
		Assert.Equal(-12, camera.position.z, 1);
	}

	[Fact]
	public void C2_TheLevelFadesInFromBlack()
	{
		Load();
		Assert.InRange(O("iTween Camera Fade").GetComponent<iTween>().amount, 0.5f, 0.9f);
		Wait(0.5f);
		Assert.Null(O("iTween Camera Fade"));
	}

	[Fact]
	public void C3_TheLevelEndCutsceneWalksThePlayerToTheSenseiThenTheCredits()
	{
		Load();
		PutPlayer(174);
		Run("Right", 15);
		Assert.Contains("GameEndWalk", States<PlayerActionsBrain>());
		Assert.False(C<Camera>("LevelPlayerHUD/Camera").enabled);
		Assert.False(C<MainCameraComponent>("MainCamera").enabled);
		Assert.Equal("LevelEndCamera", O("MainCamera").transform.parent.name);
		Assert.True(O("Sensei").animation.IsPlaying("sensei_end"));
		Assert.True(Playing(O("LevelEnd"), "level_end_theme"));
		Wait(3.5f);
		Assert.True(O("SenseiDoor").animation.IsPlaying("sensei_door_open"));
		Assert.NotNull(O("Scroll_End"));
		Assert.True(C<AudioSource>("MainPlayer/PlayerAvatar/Managers/MusicsManager").volume < 0.5f);
		Wait(3);
		Assert.Equal(new[] { "GameEnd" }, States<PlayerActionsBrain>());
		Assert.InRange(Player.x, 176.8f, 178);                               // walked toward the sensei
		Assert.True(O("iTween Camera Fade").GetComponent<iTween>().amount > 0.3f);
		Wait(2);
		Assert.Contains("label CreditsText: Credits", Look());
		Wait(6);
		Assert.Contains("label CutsceneText1: I Sense you are carrying grave news.", Look());
		Wait(6);
		Assert.Contains("label CutsceneText2: You've done well.", Look());
		Wait(5);
		Assert.DoesNotContain("CutsceneText", Look());
	}

	// ---- A1, X1, X2: sound, culling and quality, effects

	[Fact]
	public void A1_SoundZonesPlayAndFadeMusicAndSoundsTakeTheSettings()
	{
		Load(settings => { settings.sfxIsMute = true; settings.musicVolume = 0.5f; });
		AudioSource music = C<AudioSource>("MainPlayer/PlayerAvatar/Managers/MusicsManager");
		AudioSource waterfall = C<AudioSource>("WaterfallSound"), gust = C<AudioSource>("WindSound/Gust");
		Assert.Equal(0.5f, music.volume);
		Assert.False(music.mute);
		Assert.True(waterfall.mute);
		Assert.False(music.isPlaying || waterfall.isPlaying || gust.isPlaying);   // each waits for its trigger

		PutPlayer(160);
		Run("Right", 12);
		Assert.True(waterfall.isPlaying);
		Assert.InRange(waterfall.volume, 0.05f, 0.8f);
		Wait(0.5f);
		Assert.Equal(1, waterfall.volume);
		Run("Right", 18);
		Assert.True(gust.isPlaying);
		Wait(0.5f);
		Assert.Equal(0, waterfall.volume);
		Run("Right", 15);
		Assert.False(gust.isPlaying);
	}

	[Fact]
	public void X1_OutOfViewThingsSleepFarMoversStopLowQualityDropsExtras()
	{
		Load(settings => { settings.currentQuality = ResolutionQuality.Low; settings.DisableForLowQuality = true; });
		Assert.False(C<Light>("KanjiPickup1").enabled);
		Assert.Null(O("Fog"));
		GameObject orbIdle = O("Orbs/Orb1/Particle_Prefab_Orb_Idle");
		MoveComponent lift = C<MoveComponent>("Lift");

		PutPlayer(168);
		Wait(1.1f);
		Assert.False(orbIdle.activeSelf);
		Assert.NotNull(O("Snow/Snowflakes"));
		Assert.NotNull(O("Dust/DustMotes"));
		Assert.NotNull(O("TrapDecoration/TrapGears"));
		Assert.True(O("Water").collider.enabled && C<AnimateUV>("Water").enabled);
		Assert.True(C<flyInsects>("Flies").enabled);
		Assert.False(lift.moveObject);

		PutPlayer(56);
		Wait(1.1f);
		Assert.Null(O("Snow/Snowflakes"));
		Assert.Null(O("TrapDecoration/TrapGears"));
		Assert.False(O("Water").collider.enabled || C<AnimateUV>("Water").enabled);
		Assert.False(C<flyInsects>("Flies").enabled);
		Assert.True(lift.moveObject);
		PutPlayer(128);
		Type("frames 2");
		Assert.NotNull(O("LaserSensor/TeslaSparks"));
		PutPlayer(5);
		Type("frames 2");
		Assert.Null(O("LaserSensor/TeslaSparks"));
		Assert.True(orbIdle.activeSelf);
	}

	[Fact]
	public void X2_AmbientEffectsPlayFromTheirClips()
	{
		Load();
		PutPlayer(168);
		WaitUntil(0.6f);
		Assert.True(C<ParticleSystem>("WaterWheel/ParticlesObject/Splash").isPlaying);
		Assert.True(Playing(O("WaterWheel"), "water_splash"));
		TrailRenderer spray = C<TrailRenderer>("WaterWheel/WaterWheelModel/Spray");
		WaitUntil(1.2f);
		Assert.Equal(0.5f, spray.time);
		WaitUntil(1.7f);
		Assert.Equal(0, spray.time);

		Assert.True(O("Lamp").animation.IsPlaying("lamp_idle"));
		Assert.NotEqual(0, O("Lamp").animation["lamp_idle2"].normalizedTime);
		var flies = new System.Collections.Generic.HashSet<string>();
		for (int i = 0; i < 300; i++) { Type("frames 1"); flies.Add(O("Flies").animation.clip.name); }
		Assert.True(flies.Count > 1);

		GameObject cloth = O("MainPlayer/PlayerAvatar/ixveto/koru_cloth");
		for (int i = 0; i < 6; i++) Type("key LeftBracket");
		Assert.Equal(0, Time.timeScale);
		Assert.False(cloth.activeSelf);
		Type("key RightBracket");
		Assert.True(cloth.activeSelf);
	}

	// ---- the rules: TriggerComponent, checkpoint snapshots by type, platform timing

	static TriggerComponent Zone(float x, out ParticleSystem enter, out ParticleSystem exit)
	{
		GameObject zone = Scenes.Make("TestZone");
		zone.transform.position = new Vector3(x, 1, 0);
		zone.AddComponent<BoxCollider>().isTrigger = true;
		TriggerComponent trigger = zone.AddComponent<TriggerComponent>();
		GameObject a = Scenes.Make("EnterMark", zone), b = Scenes.Make("ExitMark", zone);
		enter = a.AddComponent<ParticleSystem>();
		exit = b.AddComponent<ParticleSystem>();
		trigger.m_onEnterScript = a.AddComponent<BirdsTrigger>();
		trigger.m_onExitScript = b.AddComponent<BirdsTrigger>();
		return trigger;
	}

	[Fact]
	public void TriggerComponent_RunsForTheTagsItIsSetForWhileEnabled_ASingleUseOneRunsNothingMore()
	{
		Load();
		ParticleSystem enter, exit;
		TriggerComponent trigger = Zone(-20, out enter, out exit);
		GameObject enemy = Scenes.Make("TestEnemy", null, "ENEMY"), other = Scenes.Make("TestBody");
		enemy.AddComponent<CharacterController>();
		other.AddComponent<CharacterController>();
		Action<GameObject, float> put = (body, x) => { body.transform.position = new Vector3(x, 0, 0); Type("frames 2"); };
		Func<string> runs = () => (enter.isPlaying ? "enter" : "") + (exit.isPlaying ? "exit" : "");

		put(enemy, -20); put(enemy, -30); put(other, -20); put(other, -30); PutPlayer(-20); Type("frames 2"); PutPlayer(-25); Type("frames 2");
		Assert.Equal("", runs());
		trigger.m_enemyCollisionEnabled = true;
		put(enemy, -20);
		Assert.Equal("enter", runs());
		put(enemy, -30);
		Assert.Equal("enterexit", runs());

		enter.Stop(); exit.Stop();
		trigger.m_enabled = false;
		put(enemy, -20); put(enemy, -30);
		Assert.Equal("", runs());

		trigger.m_enabled = trigger.m_playerCollisionEnabled = trigger.m_singleUse = true;
		PutPlayer(-20);
		Type("frames 2");
		Assert.Equal("enter", runs());
		Assert.False(trigger.m_enabled);
		enter.Stop();
		PutPlayer(-25);
		Type("frames 2");
		PutPlayer(-20);
		Type("frames 2");
		Assert.Equal("", runs());
	}

	[Fact]
	public void CheckpointUser_RestoresByTypeName_AfterItsScript_NothingWhenDisabled()
	{
		Load();
		GameObject falling = O("FallingPlatform");
		CheckpointUserComponent user = falling.GetComponent<CheckpointUserComponent>();
		MovingComponent moving = falling.GetComponent<MovingComponent>();
		falling.transform.position = new Vector3(22, 10, 0);
		user.TakeNewSnapshot();
		falling.transform.position = new Vector3(30, 20, 0);
		falling.transform.localScale = Vector3.one * 2;
		falling.GetComponent<TriggerComponent>().m_enabled = false;
		moving.enabled = true;
		moving.m_speed = 99;
		user.ResetToCheckpoint();
		Assert.Equal(new Vector3(22, 10, 0), falling.transform.position);
		Assert.Equal(Vector3.one, falling.transform.localScale);
		Assert.True(falling.GetComponent<TriggerComponent>().m_enabled);
		Assert.False(moving.enabled);
		Assert.Equal(6, moving.m_speed);

		GameObject box = O("Seesaw");
		var follower = C<PlayerFollowerComponent>("MainCameraTarget");
		CheckpointUserComponent other = box.AddComponent<CheckpointUserComponent>();
		other.checkpoint_components_array = new Component[] { box.renderer, box.collider, box.rigidbody, follower };
		other.TakeNewSnapshot();
		box.renderer.enabled = box.collider.enabled = false;
		follower.locked = follower.lock_camera_x_ = true;
		other.ResetToCheckpoint();
		Assert.True(box.renderer.enabled);
		Assert.True(box.collider.enabled);                                     // a BoxCollider, by its own type's name
		Assert.True(box.rigidbody.IsSleeping() && box.rigidbody.angularVelocity == Vector3.zero);
		Assert.False(follower.locked || follower.lock_camera_x_);
		other.enabled = false;
		box.renderer.enabled = false;
		other.ResetToCheckpoint();
		Assert.False(box.renderer.enabled);
	}

	[Fact]
	public void CheckpointUser_KeepsWhatWasCollectedBeforeTheCheckpoint_BringsBackWhatCameAfter()
	{
		Load();
		PutPlayer(-1);
		Run("Left", 10);
		PutPlayer(6);
		Run("Right", 20);
		PlayerActionsBrain.main_.Set_checkpoint_(C<Checkpoint>("StartCheckpoint"));
		GameObject orb1 = O("Orbs/Orb1"), orb3 = O("Orbs/Orb3");
		Run("Right", 30);
		Wait(4);
		Assert.False(orb3.activeSelf);
		CheckpointSystemComponent.main.RestartFromCheckpoint();
		Assert.False(orb1.activeSelf);
		Assert.True(orb3.activeSelf && !orb3.GetComponent<OrbComponent>().IsTriggered() && !orb3.GetComponent<OrbComponent>().enabled);
		Assert.True(Child("Orbs/Orb3", "Particle_Prefab_Orb_Idle").activeSelf && Child("Orbs/Orb3", "Particle_Prefab_Orb_Released").activeSelf);
		Assert.NotNull(O("KanjiPickup1"));
		string look = Look();
		Assert.Contains("sprite Kanji1: kanji_hud_off", look);
		Assert.Contains("sprite Kanji2: kanji_hud_on", look);
	}

	[Fact]
	public void CheckpointUser_ResetsTheTrapsItHolds_ButAWallBrokenBeforeTheCheckpointStaysBroken()
	{
		Load();
		GameObject body = Scenes.Make("TestDasher");
		body.AddComponent<CharacterController>();
		body.AddComponent<DestroyerComponent>();
		body.transform.position = new Vector3(148, 0, 0);
		Type("frames 1");
		body.GetComponent<DestroyerComponent>().DestroyerSpeed = 200;
		Type("frames 3");
		Assert.True(C<DestructibleParentTrigger>("DestructibleWall").isDestroyed());
		PlayerActionsBrain.main_.Set_checkpoint_(C<Checkpoint>("StartCheckpoint"));

		PutPlayer(124);
		Run("Right", 8);
		PutPlayer(132);
		Run("Right", 8);
		Wait(1);
		Assert.NotNull(O("SlowMotion"));
		CheckpointSystemComponent.main.RestartFromCheckpoint();
		Assert.True(C<DestructibleParentTrigger>("DestructibleWall").isDestroyed());
		Assert.Equal(6, At("LaserCrusher").y, 2);
		Assert.Null(O("SlowMotion"));
		Assert.Equal(Quaternion.identity, O("WallBlade").transform.rotation);
		PutPlayer(124);
		Run("Right", 8);
		Wait(1);
		Assert.Equal(0.5f, At("LaserCrusher").y, 2);
	}

	[Fact]
	public void MovingComponent_WaitsItsStartDelayMovesAtItsSpeedAndPausesAtTheEnds_ActionMovesOnceAfterItsDelay()
	{
		Load();
		GameObject mover = Scenes.Make("TestMover");
		mover.transform.position = new Vector3(-25, 5, 0);
		MovingComponent moving = mover.AddComponent<MovingComponent>();
		moving.m_moveVector = Vector3.right;
		moving.m_speed = 2;
		moving.m_startDelay = 0.5f;
		moving.m_delay = 0.25f;
		Func<float> x = () => mover.transform.position.x + 25;
		Type("frames 28");
		Assert.Equal(0, x());
		Type("frames 30");
		Assert.InRange(x(), 0.8f, 0.99f);
		Type("frames 5");
		Assert.Equal(1, x());
		Type("frames 14");
		Assert.Equal(1, x());
		Type("frames 35");
		Assert.InRange(x(), 0, 0.2f);
		moving.Stop();
		moving.enabled = false;

		GameObject end = Scenes.Make("TestEnd", mover);
		ParticleSystem mark = end.AddComponent<ParticleSystem>();
		moving.m_onMoveEndScript = end.AddComponent<BirdsTrigger>();
		float from = x();
		moving.Action();
		Type("frames 14");
		Assert.Equal(from, x());
		Type("frames 40");
		Assert.Equal(from + 1, x(), 3);
		Assert.False(moving.enabled);
		Assert.True(mark.isPlaying);
	}

	[Fact]
	public void BreakingAndTimeBasedPlatforms_KeepTheirTimesAndTheirCheckpointScriptsSetThemBack()
	{
		Load();
		BreakingPlatformComponent breaking = C<BreakingPlatformComponent>("BreakingPlatform");
		breaking.m_autoEnabled = false;
		PutPlayer(27.5f, 3.1f);
		Wait(3);
		Assert.False(Shown("BreakingPlatform/BreakingPlatformGround"));
		Assert.False(breaking.enabled);
		C<BreakingPlatformCheckpointScript>("BreakingPlatform").Run(null);
		Assert.True(Shown("BreakingPlatform/BreakingPlatformGround") && O("BreakingPlatform").collider.enabled);

		var reset = C<TimeBasedPlatformCheckpointScript>("TimeBasedPlatform");
		WaitUntil(1.5f);
		Assert.True(Shown("TimeBasedPlatform"));
		reset.m_checkpointInitialState = TimeBasedPlatformComponent.StateEnum.TBPlatformCheckpoint_DEACTIVATE;
		reset.Run(null);
		Assert.False(Shown("TimeBasedPlatform"));
		Wait(0.9f);
		Assert.False(Shown("TimeBasedPlatform"));
		Wait(0.2f);
		Assert.True(Shown("TimeBasedPlatform"));
		Wait(1.7f);
		Assert.True(Shown("TimeBasedPlatform"));
		Wait(0.3f);
		Assert.False(Shown("TimeBasedPlatform"));
	}
}
