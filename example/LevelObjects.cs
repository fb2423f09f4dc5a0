// Level1_3: one of each level object (JOBS.md Part 3: L1-L11, T1-T3, D1, C1-C3, A1, X1-X2) on top of the
// common level part, laid out along the ground to the right of the player (x = 0), each driven by its real
// trigger: a trigger box whose TriggerComponent runs the object's Script_SuperType on the player.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void ObjectsLevel() { LevelObjects.Build(); }

	// Nested, so that its helpers may share names with the other levels' helpers and still use Scenes' own.
	static class LevelObjects
	{
		public static void Build()
		{
			Box("Ground2", "GROUND", new Vector3(105, -0.5f, 0), new Vector3(150, 1, 4));

			Checkpoints();
			Collectibles();
			Platforms();
			Hazards();
			Destructibles();
			CameraObjects();
			SoundsAndEffects();
		}

		// ---- helpers

		static GameObject Find(string path) { return GameObject.Find(path); }

		static AudioClip Clip(string name) { return new AudioClip { name = name, length = 1 }; }

		static SoundComponent Sounds(GameObject go, params string[] clipNames)
		{
			SoundComponent sound = go.AddComponent<SoundComponent>();
			var clipsOfGroup = new List<AudioClip>();
			foreach (string n in clipNames) clipsOfGroup.Add(Clip(n));
			sound.soundGroups = new[] { new SoundGroup { sounds = clipsOfGroup.ToArray() } };
			return sound;
		}

		/// <summary>A child where its parent is (Make keeps the world origin).</summary>
		static GameObject Child(string name, GameObject parent)
		{
			return At(name, parent.transform.position, parent);
		}

		static GameObject At(string name, Vector3 position, GameObject parent = null, string tag = null)
		{
			GameObject go = Make(name, parent, tag);
			go.transform.position = position;
			return go;
		}

		/// <summary>A trigger box (no renderer) of the given size around position.</summary>
		static GameObject TriggerBox(string name, Vector3 position, Vector3 size, GameObject parent = null)
		{
			GameObject go = At(name, position, parent);
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = size;
			box.isTrigger = true;
			return go;
		}

		/// <summary>The player's trigger: a TriggerComponent running the enter (and exit) scripts on its object.</summary>
		static TriggerComponent Trigger(GameObject go, Script_SuperType enter, Script_SuperType exit = null, bool singleUse = false)
		{
			TriggerComponent trigger = go.AddComponent<TriggerComponent>();
			trigger.m_playerCollisionEnabled = true;
			trigger.m_singleUse = singleUse;
			trigger.m_onEnterScript = enter;
			trigger.m_onExitScript = exit;
			return trigger;
		}

		static CheckpointUserComponent Checkpointed(GameObject go, Script_SuperType script, params Component[] components)
		{
			CheckpointUserComponent user = go.AddComponent<CheckpointUserComponent>();
			user.m_checkpointScript = script;
			user.checkpoint_components_array = components;
			return user;
		}

		static MovingComponent Moving(GameObject go, Vector3 move, float speed, float delay = 0, bool pingPong = false)
		{
			MovingComponent moving = go.AddComponent<MovingComponent>();
			moving.m_moveVector = move;
			moving.m_speed = speed;
			moving.m_delay = delay;
			moving.m_pingPong = pingPong;
			moving.enabled = false;
			return moving;
		}

		/// <summary>An environment weapon: its script T and the DamageComponent that T gives its damage to.</summary>
		static T Weapon<T>(GameObject go) where T : MonoBehaviour
		{
			go.AddComponent<DamageComponent>();
			return go.AddComponent<T>();
		}

		static ParticleSystem Particle(string name, GameObject parent)
		{
			return Child(name, parent).AddComponent<ParticleSystem>();
		}

		// ---- L2 checkpoints; L1 trigger scripts (birds once, music each time)

		static void Checkpoints()
		{
			Add<Checkpoint>(TriggerBox("StartCheckpoint", new Vector3(0, 1, 0), new Vector3(1, 2, 2)));
			GameObject checkpoint = TriggerBox("Checkpoint1", new Vector3(18, 1, 0), new Vector3(1, 2, 2));
			checkpoint.AddComponent<Checkpoint>().StartLevelCheckpoint = false;
			Anim(Child("checkpoint_obj", checkpoint), "checkpoint_obj_idle", "checkpoint_obj_idle2");

			GameObject birds = TriggerBox("BirdsTrigger", new Vector3(4, 1, 0), new Vector3(1, 2, 2));
			Particle("Birds", birds);
			Trigger(birds, birds.AddComponent<VisualEffects_BirdsTrigger_OnTriggerEnterScript>(), null, true);
			GameObject crows = TriggerBox("CrowsTrigger", new Vector3(-4, 1, 0), new Vector3(1, 2, 2));
			Particle("Crows", crows);
			BirdsTrigger crowsScript = crows.AddComponent<BirdsTrigger>();
			Trigger(crows, crowsScript, null, true);
			Checkpointed(crows, null, crowsScript, crows.GetComponent<TriggerComponent>());

			GameObject music = TriggerBox("MusicTrigger", new Vector3(6, 1, 0), new Vector3(1, 2, 2));
			SoundTrigger_TriggerOnEnterScript song = music.AddComponent<SoundTrigger_TriggerOnEnterScript>();
			song.m_audioClip = Clip("forest_theme");
			Trigger(music, song);
		}

		// ---- L3 orbs and the king orb (their notes from OrbMusicManager), L4 kanji

		static void Collectibles()
		{
			OrbMusicManager notes = Add<OrbMusicManager>("OrbMusicManager");
			notes.audioClips = new List<AudioClip> { Clip("orb_note_1"), Clip("orb_note_2"), Clip("orb_note_3") };
			notes.refreshDelay = 1;

			GameObject orbs = Make("Orbs");
			var orbComponents = new List<Component>();
			for (int i = 0; i < 3; i++) orbComponents.Add(Orb<OrbComponent>("Orb" + (i + 1), new Vector3(8 + i, 2, 0), orbs));
			orbComponents.Add(Orb<KingOrbComponent>("KingOrb", new Vector3(12, 2, 0), orbs));
			Checkpointed(orbs, null, orbComponents.ToArray());

			Kanji<KanjiOnTriggerEnterScript>("KanjiPickup1", "1", new Vector3(14, 1, 0));
			Kanji<CollectibleTriggeredScript>("KanjiPickup2", "2", new Vector3(-2, 1, 0));
		}

		static T Orb<T>(string name, Vector3 position, GameObject parent) where T : OrbComponent
		{
			GameObject orb = TriggerBox(name, position, new Vector3(0.6f, 0.6f, 0.6f), parent);
			Particle("Particle_Prefab_Orb_Idle", orb);
			Particle("Particle_Prefab_Orb_Released", orb);
			orb.AddComponent<MeshRenderer>();
			orb.AddComponent<OrbEnableDisableManagerComponent>();
			Sounds(orb, "orb_collect");
			T component = orb.AddComponent<T>();
			component.acceleration = 2;
			component.acc_acceleration = 80;
			component.soundIndexes.Add(0);
			Trigger(orb, orb.AddComponent<OrbTriggeredScript>());
			return component;
		}

		static void Kanji<T>(string name, string id, Vector3 position) where T : Script_SuperType
		{
			GameObject kanji = TriggerBox(name, position, new Vector3(0.8f, 0.8f, 0.8f));
			kanji.AddComponent<MeshRenderer>();
			kanji.AddComponent<Light>();
			kanji.AddComponent<KanjiLightDisabler>();
			CollectibleComponent collectible = kanji.AddComponent<CollectibleComponent>();
			collectible.m_uniqueID = id;
			Trigger(kanji, kanji.AddComponent<T>());
			Checkpointed(Make(name + "Checkpoint"), null, collectible);
		}

		// ---- L5-L11 platforms, jump pad, edge

		/// <summary>A platform root whose trigger sits on top of its ground child (child 0, tagged GROUND).</summary>
		static GameObject Platform(string name, Vector3 top, float width = 3, string tag = "GROUND")
		{
			GameObject root = TriggerBox(name, top + new Vector3(0, 0.5f, 0), new Vector3(width - 0.4f, 1, 2));
			GameObject ground = Box(name + "Ground", tag, top - new Vector3(0, 0.25f, 0), new Vector3(width, 0.5f, 2));
			ground.transform.parent = root.transform;
			return root;
		}

		static void Platforms()
		{
			GameObject falling = Platform("FallingPlatform", new Vector3(22, 3, 0));
			FallingPlatformComponent fall = falling.AddComponent<FallingPlatformComponent>();
			fall.m_fallDelay = 0.5f;
			fall.m_disableTime = 2.5f;
			fall.enabled = false;
			MovingComponent fallMove = Moving(falling, new Vector3(0, -10, 0), 6);
			Trigger(falling, falling.AddComponent<FallingPlatformTriggerOnEnterScript>(), null, true);
			Checkpointed(falling, falling.AddComponent<FallingPlatformCheckpointScript>(), falling.transform, falling.GetComponent<TriggerComponent>(), fallMove);

			GameObject breaking = Platform("BreakingPlatform", new Vector3(28, 3, 0));
			BreakingPlatformComponent brk = breaking.AddComponent<BreakingPlatformComponent>();
			brk.m_delayTime = 0.5f;
			brk.m_autoEnabled = true;
			brk.m_autoEnableTime = 2;
			brk.enabled = false;
			Trigger(breaking, breaking.AddComponent<BreakingPlatformTriggerOnEnterScript>());
			Checkpointed(breaking, breaking.AddComponent<BreakingPlatformCheckpointScript>());

			GameObject vanishing = Box("VanishingPlatform", "GROUND", new Vector3(34, 2.75f, 0), new Vector3(3, 0.5f, 2));
			VanishingPlatform vanish = vanishing.AddComponent<VanishingPlatform>();
			vanish.VanishTime = 1;
			vanish.ComeBackTime = 0.5f;
			vanish.state = "Idle";
			GameObject contact = TriggerBox("VanishingPlatformContact", new Vector3(34, 3.5f, 0), new Vector3(2.6f, 1, 2));
			contact.transform.parent = vanishing.transform;
			contact.transform.localScale = new Vector3(1 / 3f, 2, 0.5f);
			Trigger(contact, contact.AddComponent<VanishingPlatformTriggerOnEnter>(), contact.AddComponent<VanishingPlatformTriggerOnExit>());

			GameObject timed = Box("TimeBasedPlatform", "GROUND", new Vector3(40, 2.75f, 0), new Vector3(3, 0.5f, 2));
			TimeBasedPlatformComponent timer = timed.AddComponent<TimeBasedPlatformComponent>();
			timer.m_enabledTime = 2;
			timer.m_disabledTime = 1;
			TimeBasedPlatformCheckpointScript timedReset = timed.AddComponent<TimeBasedPlatformCheckpointScript>();
			Checkpointed(timed, timedReset);

			// L8: a platform that TriggerMoving starts, a MoveComponent lift that the blocker script starts, spikes, a door
			GameObject moving = Box("MovingPlatform", "MOVING", new Vector3(48, 2.75f, 0), new Vector3(3, 0.5f, 2));
			MovingComponent move = Moving(moving, new Vector3(6, 0, 0), 2, 1, true);
			move.m_startDelay = 0.5f;
			Checkpointed(moving, null, moving.transform, move);
			GameObject startMoving = TriggerBox("MovingPlatformTrigger", new Vector3(46, 1, 0), new Vector3(1, 2, 2));
			Trigger(startMoving, startMoving.AddComponent<TriggerMoving>(), null, true).GetComponent<TriggerMoving>().m_MovingPlatformTrigger = moving;

			GameObject lift = Box("Lift", "MOVING", new Vector3(58, 0.25f, 0), new Vector3(2, 0.5f, 2));
			MoveComponent liftMove = lift.AddComponent<MoveComponent>();
			liftMove.moveVector = new Vector3(0, 4, 0);
			liftMove.speed = 2;
			liftMove.PingPong = true;
			liftMove.startDelay = 0.5f;
			liftMove.enabled = false;
			lift.AddComponent<CustomLODManager>().distanceToDisable = 20;
			Checkpointed(lift, null, liftMove);
			GameObject liftSwitch = TriggerBox("LiftTrigger", new Vector3(56, 1, 0), new Vector3(1, 2, 2));
			Trigger(liftSwitch, liftSwitch.AddComponent<Chapter03Level09BlockerMovingGroundScript>(), null, true);
			liftSwitch.GetComponent<Chapter03Level09BlockerMovingGroundScript>().moving_component_ = liftMove;

			GameObject spike = Box("Spike", null, new Vector3(63.5f, 7, 0), new Vector3(1, 1, 1));
			spike.collider.isTrigger = true;
			EnvironmentWeapon_OnTriggerEnter spikeHit = Weapon<EnvironmentWeapon_OnTriggerEnter>(spike);
			spikeHit.m_damagePerHit = 10;
			spikeHit.m_event = "HIT";
			Checkpointed(spike, null, spike.transform, Moving(spike, new Vector3(0, -7, 0), 14));
			Add<FolliwingSpikesTrigger>(TriggerBox("SpikesTrigger", new Vector3(62, 1, 0), new Vector3(1, 2, 2))).Spike = spike;

			GameObject door = Box("Door", "WALL", new Vector3(-13, 2, 0), new Vector3(1, 4, 2));
			Moving(door, Vector3.zero, 0).m_onMoveEndScript = door.AddComponent<SwitchDoorOpenSoundEnd>();
			door.AddComponent<SwitchDoorOpenSound>();
			Sounds(door, "door_grind");
			GameObject key = TriggerBox("PressureKey", new Vector3(-10, 0.5f, 0), new Vector3(1.5f, 1, 2));
			Trigger(key, key.AddComponent<Beta_04_Pressure_key_down>(), key.AddComponent<Beta_04_Pressure_key_up>());
			key.GetComponent<Beta_04_Pressure_key_down>().pressureKeyDoorDown = door;
			key.GetComponent<Beta_04_Pressure_key_up>().pressureKeyDoor = door;
			Trigger(key, door.GetComponent<SwitchDoorOpenSound>());

			// L9: swinging, unbalance, seesaw, conveyor
			GameObject swing = Box("SwingingPlatform", "GROUND", new Vector3(70, 4, 0), new Vector3(3, 0.5f, 2));
			SwingingPlatfirm swinging = swing.AddComponent<SwingingPlatfirm>();
			swinging.MoveSpeed = 2;
			swinging.RotateSpeed = 1;

			GameObject unbalance = Box("UnbalancePlatform", "GROUND", new Vector3(76, 2.75f, 0), new Vector3(3, 0.5f, 2));
			UnbalancePlatformTrigger tilt = TriggerBox("UnbalanceTrigger", new Vector3(77, 3.5f, 0), new Vector3(1.4f, 1, 2)).AddComponent<UnbalancePlatformTrigger>();
			tilt.Platform = unbalance;
			tilt.isright = true;
			tilt.RotateSpeed = 20;

			Box("SeesawPivot", "GROUND", new Vector3(84, 0.75f, 0), new Vector3(0.5f, 1.5f, 2));
			GameObject seesaw = Box("Seesaw", "SEESAW", new Vector3(84, 1.75f, 0), new Vector3(6, 0.5f, 2));
			Rigidbody plank = seesaw.AddComponent<Rigidbody>();
			plank.useGravity = false;
			plank.mass = 100;
			Checkpointed(seesaw, null, seesaw.transform, plank);
			At("SeesawWeight", new Vector3(86.5f, 2.5f, 0)).AddComponent<WeightComponent>();

			GameObject conveyor = Box("Conveyor", "GROUND", new Vector3(90, -0.1f, 0), new Vector3(4, 0.2f, 2));
			GameObject belt = TriggerBox("ConveyorBelt", new Vector3(90, 1, 0), new Vector3(4, 1.6f, 2), conveyor);
			ConveyorComponent beltMove = belt.AddComponent<ConveyorComponent>();
			beltMove.m_localDirection = Vector3.right;
			beltMove.m_speed = 3;
			belt.AddComponent<ConveyorScript>();

			// L10 jump pad (each time the player steps on it), L11 an edge to hang from
			Scenes.JumpPad(new Vector3(96, 0.5f, 0), new Vector3(98, 5, 0));

			Box("Ledge", "GROUND", new Vector3(107.5f, 3.25f, 0), new Vector3(3, 0.5f, 2));
			Edge(new Vector3(106, 3.5f, 0), EdgeComponent.EdgeDirection.left, EdgeComponent.EdgeType.wallEdge);
		}

		// ---- T1-T3 hazards

		static void Hazards()
		{
			GameObject blade = TriggerBox("WallBlade", new Vector3(112, 1, 0), new Vector3(0.5f, 2, 2));
			Weapon<EnvironmentWeapon_HitThenRespawn>(blade).m_damagePerHit = 10;
			Child("WallBladeMesh", blade).AddComponent<RotateWallBladeMesh>().rotateSpeed = 360;
			RotatingComponent rotating = blade.AddComponent<RotatingComponent>();
			Checkpointed(blade, null, rotating);
			// Past the level's end, an enemy that patrols into a blade (environment weapons hit enemies too).
			Box("BladeGround", "GROUND", new Vector3(195, -0.5f, 0), new Vector3(20, 1, 4));
			Weapon<EnvironmentWeapon_HitThenRespawn>(TriggerBox("EnemyBlade", new Vector3(192, 1, 0), new Vector3(0.5f, 2, 2))).m_damagePerHit = 10;
			BaseEnemyArena(new Vector3(194.5f, EnemyHeight / 2, 0));

			GameObject trap = At("PunchTrap", new Vector3(116, 0, 0));
			Anim(trap, "env_punch_trap_shake_copy", "env_punch_trap_going_up_copy", "env_punch_trap_going_down_copy");
			EnvironmentWeaponManager punch = trap.AddComponent<EnvironmentWeaponManager>();
			punch.startDelay = 0.5f;
			punch.UpMoveDelay = 1;
			punch.DownMoveDelay = 1;
			Weapon<EnvironmentWeapon_OnTriggerStay>(TriggerBox("PunchTrapWeapon", new Vector3(116, 1, 0), new Vector3(1, 2, 2), trap)).m_damagePerHit = 10;
			Checkpointed(trap, null, punch);

			GameObject puncher = Box("PunchingHorizontal", null, new Vector3(121, 4, 0), new Vector3(1, 1, 1));
			puncher.collider.isTrigger = true;
			EnvironmentWeapon_OnTriggerEnter punchHit = Weapon<EnvironmentWeapon_OnTriggerEnter>(puncher);
			punchHit.m_damagePerHit = 10;
			punchHit.m_event = "HIT_THEN_RESPAWN_RIGHT";
			OneStepEndEventScript moveEnd = puncher.AddComponent<OneStepEndEventScript>();
			MovingComponent out1 = Moving(puncher, new Vector3(0, -3, 0), 12, 1);
			MovingComponent back = Moving(puncher, new Vector3(0, 3, 0), 3, 0.5f);
			out1.m_onMoveEndScript = back.m_onMoveEndScript = moveEnd;
			Sounds(puncher, "punch_dark_out", "punch_dark_back");
			Script_EnvWeaponManager_01 puncherBrain = puncher.AddComponent<Script_EnvWeaponManager_01>();
			puncherBrain.m_firstMoveMovingComponent = out1;
			puncherBrain.m_secondMoveMovingComponent = back;
			puncherBrain.m_firstMoveDekay = puncherBrain.m_secondMoveDekay = 0.5f;
			puncherBrain.startAnimationTimeBeforePunch = 0.2f;
			puncherBrain.stopAnimationTimeAfterPunch = 0.2f;
			puncherBrain.m_playAnimation = puncher.AddComponent<OnStartAnimationPunchingEnvWeapon>();
			puncherBrain.enabled = false;
			Checkpointed(puncher, null, puncher.transform, out1, back, puncherBrain);
			GameObject startPunch = TriggerBox("PunchingTrigger", new Vector3(120, 1, 0), new Vector3(1, 2, 2));
			Trigger(startPunch, startPunch.AddComponent<Beta_01_Trigger_01>(), null, true).GetComponent<Beta_01_Trigger_01>().punchingHorizental = puncher;

			// T3: a laser that drops a crusher, a shake and a slow motion started by a triggerActivator, an area effect, a bomb
			GameObject crusher = Box("LaserCrusher", null, new Vector3(128, 6, 0), new Vector3(1, 1, 1));
			Checkpointed(crusher, null, crusher.transform, Moving(crusher, new Vector3(0, -5.5f, 0), 10));
			GameObject laser = At("LaserSensor", new Vector3(130, 1, 0));
			laser.transform.rotation = Quaternion.Euler(0, 180, 0);
			LaserSensor sensor = laser.AddComponent<LaserSensor>();
			sensor.m_beamLength = 5;
			sensor.m_onSensedScript = laser.AddComponent<Hardcore_Level_08>();
			laser.GetComponent<Hardcore_Level_08>().m_HL08MEW = crusher;
			GameObject beam = At("LaserBeam", laser.transform.position, laser);
			beam.AddComponent<BoxCollider>();
			beam.AddComponent<MeshRenderer>();
			beam.AddComponent<LaserSensorColliderEnableDisableManagerComponent>().mLaserSensor = sensor;
			Checkpointed(laser, null, sensor);
			GameObject tesla = Child("Tesla", laser);
			tesla.AddComponent<MeshRenderer>();
			tesla.AddComponent<TeslaEnableDisableManagerComponent>().effectObject = Particle("TeslaSparks", laser).gameObject;

			GameObject shaker = Box("ShakingRock", null, new Vector3(134, 5, 0), new Vector3(2, 1, 2));
			ShakeRotationComponent shake = shaker.AddComponent<ShakeRotationComponent>();
			shake.delay_ = 0.5f;
			shake.amount_ = new Vector3(0, 0, 10);
			shake.time_ = 1;
			shake.m_onStartScript = shaker.AddComponent<SwitchDoorCloseSound>();
			shake.m_onCompleteScript = shaker.AddComponent<SwitchDoorCloseSoundEnd>();
			Sounds(shaker, "rumble");
			shake.enabled = false;
			GameObject slowMotion = At("SlowMotion", new Vector3(134, 0, 0));
			slowMotion.AddComponent<TimeController>();
			slowMotion.AddComponent<ShrinkTimeComponent>().shrink_time_data_array_ = new[] { new ShrinkTimeComponent.ShrinkTimeData { time_scale_ = 0.25f, duration_ = 1, name_ = "slow" } };
			Anim(Child("SlowMotionModel", slowMotion), "slow_motion_trap").gameObject.AddComponent<ShrinkTimeInterface>();
			slowMotion.AddComponent<AnimationPlaybackComponent>().animations_array_ = new[] { "slow_motion_trap" };
			slowMotion.SetActive(false);
			triggerActivator activator = TriggerBox("ShakeTrigger", new Vector3(133, 1, 0), new Vector3(1, 2, 2)).AddComponent<triggerActivator>();
			activator.m_componentsToEnable = new Behaviour[] { shake };
			activator.m_objectsToActivate = new[] { slowMotion };
			Checkpointed(activator.gameObject, null, activator);

			GameObject area = At("AreaEffectTrap", new Vector3(138, 0, 0));
			AreaEffectComponent effect = Child("AreaEffect", area).AddComponent<AreaEffectComponent>();
			effect.areaEffectSphereRadius = 3;
			effect.areaEffectEvent = "HIT_RANDOM_DIRECTION";
			area.AddComponent<AreaEffectsManager>().area_effects_array_ = new[] { effect };
			GameObject slam = Child("AreaEffectModel", area);
			Anim(slam, "area_effect_slam");
			slam.AddComponent<AreaEffectInterface>().area_effects_manager_ = area.GetComponent<AreaEffectsManager>();
			GameObject slamStart = TriggerBox("AreaEffectTrigger", new Vector3(137, 1, 0), new Vector3(1, 2, 2));
			triggerActivator slamActivator = slamStart.AddComponent<triggerActivator>();
			AnimationPlaybackComponent slamPlayback = area.AddComponent<AnimationPlaybackComponent>();
			slamPlayback.animations_array_ = new[] { "area_effect_slam" };
			slamPlayback.enabled = false;
			slamActivator.m_componentsToEnable = new Behaviour[] { slamPlayback };

			GameObject bomb = TriggerBox("FloatingBomb", new Vector3(142, 1.5f, 0), new Vector3(0.8f, 0.8f, 0.8f));
			Child("FloatingBombModel", bomb).AddComponent<MeshRenderer>();
			FloatingBombComponent floating = bomb.AddComponent<FloatingBombComponent>();
			floating.m_bombModel = bomb.transform.Find("FloatingBombModel").gameObject;
			floating.m_explosionParticle = Particle("Explosion", bomb);
			EnvironmentWeapon_DamageAndRespawn bombHit = Weapon<EnvironmentWeapon_DamageAndRespawn>(bomb);
			bombHit.m_damagePerHit = 10;
			bombHit.m_event = "HIT_THEN_RESPAWN_LEFT";
			Checkpointed(bomb, null, floating);
		}

		// ---- D1 destructibles: a wall broken by weapon or speed, a stack broken by its trigger

		static void Destructibles()
		{
			GameObject wall = Destructible("DestructibleWall", new Vector3(150, 0, 0), 3, false);
			DestructibleParentTrigger speed = wall.AddComponent<DestructibleParentTrigger>();
			speed.DestructionThreshold = 100;
			BoxCollider zone = wall.AddComponent<BoxCollider>();
			zone.isTrigger = true;
			zone.center = new Vector3(0, 1.5f, 0);
			zone.size = new Vector3(6, 3, 2);
			Checkpointed(wall, null, wall.GetComponent<DestructionComponent>(), speed);

			GameObject stack = Destructible("DestructibleStack", new Vector3(-7, 0, 0), 2, true);
			Checkpointed(stack, null, stack.GetComponent<DestructionComponent>());
			Checkpointed(stack.transform.Find("DestructibleStackTrigger").gameObject, null, stack.transform.Find("DestructibleStackTrigger").GetComponents<TriggerComponent>());
		}

		static GameObject Destructible(string name, Vector3 position, int pieces, bool byTrigger)
		{
			GameObject root = At(name, position, null, "DESTRUCTIBLE");
			root.layer = LayerMask.NameToLayer("DESTRUCTIBLE_NORMAL");
			root.AddComponent<HitComponent>().hitPoint = 1;
			root.AddComponent<DestructibleExtrinsicEventsManager>();
			Sounds(root, "wood_break_1", "wood_break_2");
			root.AddComponent<DestructionComponent>();
			// by trigger: the trigger box beside the pieces runs each piece's DestructibleTriggerScript
			GameObject zone = byTrigger ? TriggerBox(name + "Trigger", position + new Vector3(1.5f, 1, 0), new Vector3(1, 2, 2), root) : null;
			for (int i = 0; i < pieces; i++)
			{
				GameObject piece = Box(name + "Piece" + (i + 1), null, position + new Vector3(0, 0.5f + i, 0), new Vector3(1, 1, 1), root.layer);
				piece.transform.parent = root.transform;
				piece.AddComponent<Rigidbody>().isKinematic = true;
				piece.AddComponent<DestructionScript>();
				if (byTrigger)
					Trigger(zone, piece.AddComponent<DestructibleTriggerScript>(), null, true);
			}
			Particle("Particle_Prefab_Destruction", root);
			return root;
		}

		// ---- C1 camera zone and zoom, C3 level end

		static void CameraObjects()
		{
			GameObject zone = TriggerBox("CameraZone", new Vector3(154, 1, 0), new Vector3(1, 2, 2));
			CameraZoneComponent zoneData = zone.AddComponent<CameraZoneComponent>();
			zoneData.m_playerOffsetZEnabled = true;
			zoneData.m_playerOffsetZValue = -18;
			zoneData.setLead = true;
			zoneData.cameraLead = 5;
			Trigger(zone, zone.AddComponent<CameraZoneOnTriggerEnterScript>());

			GameObject zoom = TriggerBox("CameraZoom", new Vector3(158, 1, 0), new Vector3(1, 2, 2));
			CameraZoomManagerComponent lockZoom = zoom.AddComponent<CameraZoomManagerComponent>();
			lockZoom.m_z = -12;
			lockZoom.lock_camera_y_ = true;
			lockZoom.camera_locked_position_y_ = 4;
			lockZoom.lock_position_is_relative = true;
			Trigger(zoom, lockZoom);
			Checkpointed(zoom, null, Find("MainCameraTarget").GetComponent<PlayerFollowerComponent>());

			GameObject end = TriggerBox("LevelEnd", new Vector3(176, 1, 0), new Vector3(1, 2, 2));
			AudioSource endSound = Add<AudioSource>(end);
			endSound.clip = Clip("level_end_theme");
			endSound.playOnAwake = false;
			TestLevelEnd cutscene = end.AddComponent<TestLevelEnd>();
			Anim(Child("LevelEndCamera", Child("LevelEndCameraRig", end)), "level_end_camera");
			Anim(At("Sensei", new Vector3(179, 0, 0), null, "SENSEI"), "sensei_end");
			cutscene.cutsceneDoor = At("SenseiDoor", new Vector3(178, 1, 0));
			Anim(cutscene.cutsceneDoor, "sensei_door_open");
			cutscene.cutsceneTextP1 = Label("CutsceneText1", Find("LevelPlayerHUD"), "").GetComponent<UILabel>();
			cutscene.cutsceneTextP2 = Label("CutsceneText2", Find("LevelPlayerHUD"), "").GetComponent<UILabel>();
			cutscene.cutsceneTextP1.enabled = cutscene.cutsceneTextP2.enabled = false;
			Trigger(end, cutscene, null, true);
			Label("CreditsText", Child("CREDITSSCREEN", Find("LevelPlayerHUD")), "Credits").SetActive(false);
		}

		// ---- A1 sound zones, X1 culling and quality, X2 effects

		static void SoundsAndEffects()
		{
			GameObject waterfall = TriggerBox("WaterfallSound", new Vector3(162, 1, 0), new Vector3(2, 2, 2));
			AudioSource waterfallSound = Add<AudioSource>(waterfall);
			waterfallSound.clip = Clip("waterfall");
			waterfallSound.playOnAwake = false;
			waterfall.AddComponent<SFXTrigger>();
			GameObject wind = TriggerBox("WindSound", new Vector3(165, 1, 0), new Vector3(2, 2, 2));
			AudioSource gust = Child("Gust", wind).AddComponent<AudioSource>();
			gust.clip = Clip("wind");
			gust.enabled = false;
			wind.AddComponent<SFXCustomRolloff>().audioSources = new[] { gust };

			GameObject wheel = At("WaterWheel", new Vector3(168, 2, 0));
			Particle("Splash", Child("ParticlesObject", wheel));
			GameObject wheelModel = Child("WaterWheelModel", wheel);
			Anim(wheelModel, "water_wheel_turn");
			wheelModel.AddComponent<ParticlesInterface>();
			wheelModel.AddComponent<SoundInterface>().soundComponent = Sounds(Child("WaterWheelSound", wheelModel), "water_splash");
			Child("Spray", wheelModel).AddComponent<TrailRenderer>().time = 0.5f;
			wheelModel.AddComponent<TrailInterface>();
			wheel.AddComponent<AnimationPlaybackComponent>().animations_array_ = new[] { "water_wheel_turn" };

			GameObject lamp = At("Lamp", new Vector3(170, 3, 0));
			Anim(lamp, "lamp_idle", "lamp_idle2").Play("lamp_idle");
			lamp.AddComponent<LampTimeRandomizer>();
			GameObject flies = At("Flies", new Vector3(171, 2, 0));
			flies.AddComponent<MeshRenderer>();
			Anim(flies, "fly_idle1", "fly_idle2", "fly_idle3", "fly_idle4");
			flies.AddComponent<flyInsects>();

			GameObject snow = At("Snow", new Vector3(172, 4, 0));
			snow.AddComponent<MeshRenderer>();
			snow.AddComponent<MeshFilter>();
			snow.AddComponent<SnowEnableDisableManagerComponent>();
			Particle("Snowflakes", snow);
			GameObject dust = At("Dust", new Vector3(173, 1, 0));
			dust.AddComponent<MeshRenderer>();
			dust.AddComponent<ParticleEnableDisableManagerComponent>();
			Particle("DustMotes", dust);
			GameObject decoration = At("TrapDecoration", new Vector3(174, 1, 0));
			decoration.AddComponent<MeshRenderer>();
			decoration.AddComponent<TrapDisablerComponent>();
			Child("TrapGears", decoration);
			GameObject water = Box("Water", null, new Vector3(166, -0.45f, 0), new Vector3(4, 0.1f, 2));
			water.collider.isTrigger = true;
			water.AddComponent<ColliderEnableDisableManagerComponent>();
			water.AddComponent<AnimateUV>().offset = new Vector2(0.5f, 0);
			At("Fog", new Vector3(169, 5, 0)).AddComponent<LowQualityDisabler>();
		}
	}
}
