using System;
using System.Collections.Generic;
using System.Linq;
using Beldatia.AI;
using Beldatia.Sense;
using UnityEngine;
using Xunit;

/// <summary>The enemy jobs (JOBS.md E1-E6, S1-S3, T4, X1) in Level1_2 and the arena, played with the
/// gamepad, then the rules they rest on.</summary>
public class EnemyTests : GameTest
{
	public EnemyTests()
	{
		Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", "SHIELD");
		UnityEngine.Random.seed = 1;
	}

	static Transform Player { get { return PlayerActionsBrain.main_.transform; } }

	static T Enemy<T>(string name = null) where T : EnemyBrainTemplate
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().First(e => name == null || e.name == name);
	}

	static string State(AIBehaviour brain) { return string.Join(",", Shell.ActiveStates(brain)); }

	/// <summary>Runs frames (typed "frames 5") until the condition holds; false if it never does.</summary>
	bool Until(Func<bool> condition, int seconds = 10, int step = 5)
	{
		for (int i = 0; i < seconds * 60 / step; i++)
		{
			if (condition()) return true;
			Type("frames " + step);
		}
		return condition();
	}

	/// <summary>Runs right (the gamepad held) until the player is past x.</summary>
	void RunTo(float x)
	{
		Type("press JOYSTICK_01_Right");
		Assert.True(Until(() => Player.position.x >= x, 5, 1));
		Type("release JOYSTICK_01_Right");
	}

	/// <summary>Holds left down the descent of Level1_2 until the player runs on the given floor.</summary>
	void Descend(int floor)
	{
		Type("press JOYSTICK_01_Left");
		Assert.True(Until(() => Player.position.y < -Scenes.FloorDrop * floor + 1.5f && States<PlayerActionsBrain>().Contains("Run"), 5 * floor));
		Type("release JOYSTICK_01_Left", "frames 20");
	}

	bool PlayerHit() { return States<PlayerActionsBrain>().Any(s => s.StartsWith("HitThenRespawn") || s.StartsWith("HitOnAir")); }

	/// <summary>Strikes the nearest enemy that can still be hit, turning to it first (running back to it
	/// after a respawn), until done.</summary>
	bool Fight(Func<bool> done, int seconds = 20, float reach = 3)
	{
		return Until(() =>
		{
			if (done()) return true;
			EnemyBrainTemplate near = UnityEngine.Object.FindObjectsOfType(typeof(EnemyBrainTemplate)).Cast<EnemyBrainTemplate>()
				.Where(e => e.hit_enabled() && Mathf.Abs(e.transform.position.y - Player.position.y) < 2)
				.OrderBy(e => Mathf.Abs(e.transform.position.x - Player.position.x)).FirstOrDefault();
			if (near == null) return false;
			string side = near.transform.position.x > Player.position.x ? "Right" : "Left";
			if (Mathf.Abs(near.transform.position.x - Player.position.x) >= reach) Type("press JOYSTICK_01_" + side, "frames 3", "release JOYSTICK_01_" + side);
			else
			{
				if ((side == "Right") != Player.right.x > 0) Type("key JOYSTICK_01_" + side);
				Type("key JOYSTICK_01_Attack", "frames 15");
			}
			return false;
		}, seconds);
	}

	static bool Gone(AIBehaviour brain)
	{
		return Shell.ActiveStates(brain).Any(s => new[] { "Die", "StunInDeath", "Slice", "StealthKill", "DiveInteraction", "GrappleInteraction", "RunAttack2", "RagdollDeath" }.Any(s.StartsWith));
	}

	static int Active(string pooled)
	{
		return Host.Live().Count(g => g.name == pooled && g.activeInHierarchy);
	}

	// ---- E1: the base melee enemy, one test for each of the three brains

	[Fact]
	public void ArenaEnemyPatrolsSeesThePlayerStrikesAndDies()
	{
		Level(0, 1);
		var arena = Enemy<Brain_BaseEnemyArena>("Enemy_Arena");
		Assert.False(Enemy<Brain_BaseEnemy>().enabled);                      // X1: off screen it sleeps
		Assert.True(Until(() => State(arena).Contains("PatrolMoveRight")));   // turns at the marker...
		Assert.InRange(arena.transform.position.x, 10, 12.5f);
		Assert.True(Until(() => State(arena).Contains("PatrolMoveLeft")));    // ...and at the wall
		Assert.InRange(arena.transform.position.x, 17, 19.6f);
		Type("press JOYSTICK_01_Right", "frames 40", "release JOYSTICK_01_Right");
		Assert.True(Until(() => arena.awarenessLevel == EnemyBrainTemplate.AwarenessLevelEnum.AWARED));
		Assert.True(Until(PlayerHit));                                        // its blade hits the player
		Assert.True(Until(() => States<PlayerActionsBrain>().Contains("Stand")));
		Assert.True(Fight(() => arena.isDead));
		Assert.True(Gone(arena));
		Assert.True(Until(() => !arena.enabled));                             // dead and hidden, it sleeps
	}

	[Fact]
	public void BaseEnemyTurnsAtTheLedgeTakesASlotAndIsCut()
	{
		Level(0, 1);
		Descend(1);
		var enemy = Enemy<Brain_BaseEnemy>();
		Type("press JOYSTICK_01_Right", "frames 70", "release JOYSTICK_01_Right");
		Assert.True(Until(() => State(enemy).Contains("PatrolMoveLeft")));    // the ledge at the floor's end
		Assert.InRange(enemy.transform.position.x, Scenes.OnFloor(1, 44).x, Scenes.OnFloor(1, 46).x);
		var slot = enemy.GetComponent<SlotUserComponent>();
		Assert.True(Until(() => slot.GetCurrentSlotStatus() != SlotUserComponent.CurrentSlotStatus.NONE));
		Assert.True(Until(PlayerHit));
		Assert.True(Until(() => States<PlayerActionsBrain>().Contains("Stand")));
		Assert.True(Fight(() => Gone(enemy)));
		Assert.False(enemy.isDead);                                           // Brain_BaseEnemy never sets it
	}

	[Fact]
	public void BaseEnemyNewAlertsTheOtherAndBothDie()
	{
		Level(0, 1);
		Descend(2);
		var enemy = Enemy<Brain_BaseEnemyNew>();
		var other = UnityEngine.Object.FindObjectsOfType(typeof(Brain_BaseEnemyArena)).Cast<Brain_BaseEnemyArena>().First(e => e.transform.position.y < -50 && e.transform.position.y > -70);
		Type("press JOYSTICK_01_Right", "frames 70", "release JOYSTICK_01_Right");
		Assert.True(Until(() => enemy.awarenessLevel == EnemyBrainTemplate.AwarenessLevelEnum.AWARED));
		Assert.Equal(EnemyBrainTemplate.AwarenessLevelEnum.AWARED, other.awarenessLevel);   // it faces the wall: alerted
		enemy.GetComponent<HitComponent>().SetEnemydamageComponent(PlayerActionsBrain.main_.GetComponent<DamageComponent>());
		enemy.PushEvent("HIT_C_1");                                               // a blow, as the player's weapon gives it
		Assert.Contains("HitLeft", State(enemy));
		Assert.False(enemy.isDead);                                               // one blow leaves it standing
		Assert.True(Fight(() => enemy.isDead && other.isDead, 30));
	}

	[Fact]
	public void BaseEnemyNewPushesBackThePlayerWhoRunsIntoIt()
	{
		Level(0, 1);
		Descend(2);
		var enemy = Enemy<Brain_BaseEnemyNew>();
		Type("press JOYSTICK_01_Right", "frames 70", "release JOYSTICK_01_Right");
		Assert.True(Until(() => State(enemy).Contains("Crouch")));
		Player.position = enemy.transform.position + new Vector3(-0.3f, 0, 0);   // run into it (the stand-in's controllers stop 0.8 apart)
		Assert.True(Until(() => States<PlayerActionsBrain>().Contains("PushedByEnemy"), 2, 1));
		Type("frames 30");
		Assert.StartsWith("pushed_o", Player.GetComponent<RootMotionController>().mCurrentAnimation);
		Assert.True(Until(() => States<PlayerActionsBrain>().Contains("Stand"), 2, 1));
		Assert.True(Player.position.x < enemy.transform.position.x - 1);        // thrown back, clear of it
		Assert.False(Until(() => States<PlayerActionsBrain>().Contains("PushedByEnemy"), 1, 1));   // not thrown again
	}

	// ---- E2-E6: the ranged enemies, projectiles and prototypes

	[Fact]
	public void SniperAimsShootsStrikesAndDiesFromAHit()
	{
		Level(0, 1);
		Descend(3);
		var sniper = Enemy<Sniper>();
		RunTo(sniper.transform.position.x - 8);
		Assert.True(Until(() => State(sniper).Contains("Aware")));
		Assert.True(Until(() => sniper.GetComponent<LineRenderer>().enabled));   // the laser
		Assert.True(Until(() => State(sniper).Contains("Fire")));
		Assert.True(Until(PlayerHit));                                            // the bullet
		Assert.True(Until(() => States<PlayerActionsBrain>().Contains("Stand")));
		Assert.InRange(Player.position.x, Scenes.OnFloor(3, 4).x, Scenes.OnFloor(3, 16).x);   // back at the floor's checkpoint
		Type("press JOYSTICK_01_Right");                                         // close by it strikes
		Assert.True(Until(() => State(sniper).Contains("MeleeAttack"), 5, 1));
		Type("release JOYSTICK_01_Right");
		Assert.True(Fight(() => sniper.isDead));
		Assert.True(Gone(sniper));
		Rigidbody pelvis = sniper.transform.Find("enemy_04/Bip001").rigidbody;   // its ragdoll is thrown
		Assert.True(Until(() => !pelvis.isKinematic && pelvis.collider.enabled, 2, 1));
		Assert.True(pelvis.velocity.y > 0);                                      // up, as the killing blow sends it
		Type("frames 10");
		Assert.True(Vector3.Distance(pelvis.transform.position, sniper.transform.position) > 1);
	}

	[Fact]
	public void RocketLauncherFiresARocketThatExplodes()
	{
		Level(0, 1);
		Descend(4);
		var launcher = Enemy<RocketLuncher>();
		RunTo(launcher.transform.position.x - 8);
		Assert.True(Until(() => Active("RocketBullet") == 1, 10, 1));
		GameObject rocket = Host.Live().First(g => g.name == "RocketBullet" && g.activeInHierarchy);
		Assert.True(Until(() => rocket.transform.Find("Particle_Prefab_Rocket_Explosion").GetComponent<ParticleSystem>().isPlaying));
		Assert.True(Until(PlayerHit));
		Assert.True(Until(() => !rocket.activeSelf));                             // back in the pool
	}

	[Fact]
	public void FlameThrowerSeesThePlayerAndBurnsHim()
	{
		Level(0, 1);
		Descend(5);
		var flamer = Enemy<Brain_FlameThrowerEnemy>();
		RunTo(flamer.transform.position.x - 6);
		Assert.True(Until(() => State(flamer).Contains("Fire")));
		Assert.True(flamer.flame_particle_system_.isPlaying);
		Type("press JOYSTICK_01_Right");
		Assert.True(Until(PlayerHit, 5, 1));
		Assert.Contains("HitThenRespawn", State(PlayerActionsBrain.main_));
	}

	[Fact]
	public void GhasemShootsPooledBulletsAndThePrototypesRun()
	{
		Level(0, 1);
		Assert.Contains("Enter Idle", Host.Log);                                  // AhfEnemy's demo machine
		Descend(6);
		var ghasem = Enemy<Ghasem>();
		Assert.Equal(0, Active("PistolBullet"));
		RunTo(ghasem.transform.position.x - 8);
		Assert.True(Until(() => Active("PistolBullet") == 1, 10, 1));             // taken from the pool
		Assert.True(Until(PlayerHit));
		Assert.True(Until(() => Active("PistolBullet") == 0));                    // and given back
		var attacker = GameObject.Find("PrototypeAttacker").GetComponent<PlayerAttack>();
		attacker.Attack();                                                        // EnemyDamage: 5 hit points
		Type("seconds 1.2");
		Assert.True(ghasem == null);
	}

	[Fact]
	public void TheKusarigamaCatchesGhasemFromMediumRange()
	{
		Level(0, 1);
		Descend(6);
		Type("key JOYSTICK_01_Right", "frames 20");
		Player.position = Enemy<Ghasem>().transform.position - new Vector3(6, 0, 0);   // set down in range, before its first bullet comes
		Type("key JOYSTICK_01_Attack");
		Assert.Contains("KusariGamaInteractionParent", States<PlayerActionsBrain>());
	}

	// ---- S1-S3: the spawners and waves

	[Fact]
	public void TriggerSpawnerRefillsAsItsEnemiesDie()
	{
		Level(0, 1);
		Descend(7);
		Func<int> spawned = () => UnityEngine.Object.FindObjectsOfType(typeof(Brain_BaseEnemyArena)).Count(e => e.name == "SpawnedEnemy(Clone)");
		Assert.Equal(0, spawned());
		Type("press JOYSTICK_01_Right", "frames 120", "release JOYSTICK_01_Right");
		Assert.Equal(1, spawned());
		Assert.True(Fight(() => UnityEngine.Object.FindObjectsOfType(typeof(Brain_BaseEnemyArena)).Cast<EnemyBrainTemplate>().Count(e => e.name == "SpawnedEnemy(Clone)" && e.isDead) == 3, 40));
		Type("seconds 2");
		Assert.Equal(3, spawned());                                               // totalSpawns, no more
	}

	[Fact]
	public void SpawnerTriggerAndWaveManagerRunTheirWaves()
	{
		Level(0, 1);
		Descend(8);
		var manager = UnityEngine.Object.FindObjectOfType(typeof(WaveManager)) as WaveManager;
		Func<string, int> count = name => Host.Live().Count(g => g.name == name + "Enemy(Clone)");
		Type("press JOYSTICK_01_Right", "frames 130", "release JOYSTICK_01_Right");
		Assert.Equal(1, count("Spawner1"));
		Assert.True(manager.activated);
		Assert.True(Fight(() => count("Spawner2") == 3 && !manager.activated, 40));
		manager.singleUse = false;                                                // entered again, it runs its waves again
		Player.position = manager.transform.position + new Vector3(-4, 0, 0);
		Type("frames 60", "press JOYSTICK_01_Right", "frames 40", "release JOYSTICK_01_Right", "seconds 1");
		Assert.True(manager.activated);
		Assert.Equal(4, count("Spawner2"));
	}

	[Fact]
	public void ArenaWavesEndTheLevel()
	{
		Level(1, 0);
		Type("frames 20");
		Assert.Equal("Kill All Enemies !! Wave 1 !!", GameObject.Find("BossText").GetComponent<UILabel>().text);
		Assert.True(Fight(() => States<PlayerActionsBrain>().Any(s => s.StartsWith("LevelExit")), 30));
		Assert.False(((HSpawner)UnityEngine.Object.FindObjectOfType(typeof(HSpawner))).enabled);     // all its waves are done
		Assert.Equal(CheckpointSystemComponent.current_checkpoint, GameObject.Find("WaveCheckpoint").GetComponent<Checkpoint>());
	}

	/// <summary>P15: a blow that lands freezes the game for a moment (the player's TimeController), then time goes on.</summary>
	[Fact]
	public void ABlowThatLandsFreezesTimeForAMoment()
	{
		Level(0, 1);
		new GameObject("TimeWatch").AddComponent<TimeWatch>();
		Type("press JOYSTICK_01_Right", "frames 40", "release JOYSTICK_01_Right");
		Assert.True(Until(PlayerHit));
		Assert.True(Until(() => States<PlayerActionsBrain>().Contains("Stand")));
		Assert.True(Fight(() => TimeWatch.frozen, 30, 2.5f));                 // near blows, not the kusarigama's slice
		Assert.True(Until(() => Time.timeScale == 1f, 1, 1));
	}

	class TimeWatch : MonoBehaviour
	{
		public static bool frozen;
		void Awake() { frozen = false; }
		void LateUpdate() { frozen |= Time.timeScale == 0f; }
	}

	/// <summary>P7: an attack at an unaware enemy's back is a stealth kill, for the player and for the enemy.</summary>
	[Fact]
	public void AnAttackFromBehindAnUnawareEnemyIsAStealthKill()
	{
		Level(0, 1);
		var arena = Enemy<Brain_BaseEnemyArena>("Enemy_Arena");
		Assert.True(Until(() => State(arena).Contains("PatrolMoveRight"), 10, 1));
		Player.parent.position = arena.transform.position + new Vector3(-1.6f, 0, 0);
		Type("frames 1", "key JOYSTICK_01_Attack");
		Assert.Contains(States<PlayerActionsBrain>(), s => s.StartsWith("CombatStandNearStealthAttack"));
		Assert.StartsWith("StealthKillFromBehind", Shell.ActiveStates(arena).Last());
	}

	/// <summary>P8: running at an enemy ahead turns into the aggressive run; attacking an unaware one from there
	/// is the run stealth attack, which carries the player at it.</summary>
	[Fact]
	public void RunningAtAnEnemyIsAggressiveAndTheAttackLeapsAtIt()
	{
		Level(0, 1);
		Type("press JOYSTICK_01_Right");
		Assert.True(Until(() => States<PlayerActionsBrain>().Contains("AggressiveRun"), 2, 1));
		Type("frames 5", "key JOYSTICK_01_Attack");
		Assert.Contains("RunStealthAttack", States<PlayerActionsBrain>());
		float from = Player.position.x;
		Type("frames 20");
		Assert.True(Player.position.x > from + 2);
	}

	[Fact]
	public void TheRunAttackAtAnAwareEnemyLungesAtIt()
	{
		Level(0, 1);
		var arena = Enemy<Brain_BaseEnemyArena>("Enemy_Arena");
		Type("frames 60", "press JOYSTICK_01_Right");
		Assert.True(Until(() => arena.awarenessLevel == EnemyBrainTemplate.AwarenessLevelEnum.AWARED, 3, 1));
		Type("key JOYSTICK_01_Attack");
		Assert.Contains("RunAttack", States<PlayerActionsBrain>());
		Assert.Equal(new Vector3(0.75f, 0, 0), Player.GetComponent<CombatComponent>().m_currentWeaponSphereOffsetRight);   // its shorter reach
		float from = Player.position.x;
		Type("frames 30");
		Assert.True(Player.position.x > from + 1.5f);
	}

	/// <summary>U16, U17: the end screen after the waves; the best play-through is saved; Continue.</summary>
	[Fact]
	public void TheEndScreenShowsTheRunSavesTheBestAndContinueFollowsTheFreeVersion()
	{
		Level(1, 0);
		Assert.True(Fight(() => States<PlayerActionsBrain>().Any(s => s.StartsWith("LevelExit")), 30));
		Type("seconds 2.5");
		Assert.Equal(new[] { "EndLevelStats" }, States<PauseMenuController>());
		string shown = Type("look");
		Assert.Contains("label ParTime: 01:00:0", shown);
		Assert.Contains("label Found: 0/10", shown);
		Assert.Contains("ContinueButton, TryAgainButton, MenuButton", shown);
		LevelInfo level = GameObject.FindWithTag("GAMECONTROLLER").GetComponent<PauseMenuController>().CurrentLevel;
		Assert.Equal(level.Stats.CurrentPlayThrough.score, PlayerPrefs.GetInt("Level_" + level.levelNo + "_Score"));
		Assert.True(level.Stats.LevelHasBeenFinished);

		Type("click ContinueButton", "frames 20");
		Assert.Equal(Scenes.MainMenu, Application.loadedLevel);
	}

	// ---- T4: noise

	[Fact]
	public void AShurikenHittingTheTargetMakesANoiseThatNoEnemyStateHears()
	{
		Level(0, 1);
		Descend(9);
		var shuriken = GameObject.Find("Shuriken").GetComponent<ShurikenNavigation>();
		var near = Enemy<Brain_BaseEnemyArena>();
		string before = State(near);
		Type("touch 0 400 300", "move 0 450 300", "lift 0");
		Assert.True(shuriken.m_enabled);
		Assert.True(Until(() => !shuriken.m_enabled, 2));                         // it met the target
		Assert.InRange(shuriken.transform.position.x, Scenes.OnFloor(9, 17).x, Scenes.OnFloor(9, 18).x);
		Type("frames 30");
		Assert.Equal(before, State(near));   // SOUND_LEFT/RIGHT only lead out of Idle, which no state reaches
	}

	// ---- the rules the jobs rest on

	static GameObject Wall(float x, float y)
	{
		GameObject wall = Scenes.Make("TestWall", null, "WALL");
		wall.transform.position = new Vector3(x, y, 0);
		wall.transform.localScale = new Vector3(0.5f, 4, 4);
		wall.AddComponent<BoxCollider>();
		return wall;
	}

	[Fact]
	public void SensingConeRayAndSideSpheres()
	{
		Level(0, 1);
		Vector3 player = Player.position, eye = player + new Vector3(5, 0.05f, 0);
		Quaternion left = Quaternion.Euler(0, 180, 0), right = Quaternion.identity;
		Func<Vector3, Quaternion, string> cone = (from, facing) =>
		{
			var heard = new StateMachine();
			ObjectSensing.CheckCone(from, facing, player, 9, 45, heard, "PLAYER");
			return heard.IsEventFired("PLAYER_SENSED") ? "sensed" : heard.IsEventFired("PLAYER_NOT_SENSED") ? "not" : "";
		};
		Assert.Equal("sensed", cone(eye, left));
		Assert.Equal("not", cone(eye, right));                                   // behind it
		Assert.Equal("not", cone(player + new Vector3(9.5f, 0, 0), left));        // beyond 9 units
		var looker = new GameObject("Looker").transform;
		looker.position = eye;
		looker.rotation = left;
		Assert.NotNull(ObjectSensing.CanSeePlayer(looker, 10, 45));
		GameObject wall = Wall(player.x + 2.5f, 2);
		Assert.Equal("not", cone(eye, left));                                    // the ray meets a wall first
		Assert.Null(ObjectSensing.CanSeePlayer(looker, 10, 45));
		wall.AddComponent<SniperIgnorable>();
		Assert.NotNull(ObjectSensing.CanSeePlayer(looker, 10, 45));               // snipers see past it

		var arena = Enemy<Brain_BaseEnemyArena>("Enemy_Arena");
		arena.enabled = false;
		Func<Vector3, bool, string[]> spheres = (at, toLeft) =>
		{
			arena.transform.position = at;
			var heard = new StateMachine();
			if (toLeft) arena.CheckSphereDownLeft(heard, "LEFT_", arena.patrolMarkers);
			else arena.CheckSphereDownRight(heard, "RIGHT_", arena.patrolMarkers);
			return arena.patrolMarkers.Where(m => heard.IsEventFired((toLeft ? "LEFT_" : "RIGHT_") + m + "_SENSED")).ToArray();
		};
		Assert.Equal(new[] { "GROUND", "PATROL_MARKER" }, spheres(new Vector3(11.5f, 0.95f, 0), true));
		Assert.Equal(new[] { "GROUND", "WALL" }, spheres(new Vector3(18.8f, 0.95f, 0), false));
		Assert.Empty(spheres(Scenes.OnFloor(1, 45.5f), false));                  // past the ledge
	}

	[Fact]
	public void SlotsAreGrantedOnePerSideAndReleased()
	{
		Level(0, 1);
		var users = UnityEngine.Object.FindObjectsOfType(typeof(SlotUserComponent)).Cast<SlotUserComponent>().Take(3).ToArray();
		foreach (SlotUserComponent user in users) user.transform.position = Player.position + new Vector3(-3, 0, 0);
		Assert.True(users[0].RequestToTakeSlot());
		Assert.Equal(SlotUserComponent.CurrentSlotStatus.LEFT, users[0].GetCurrentSlotStatus());
		Assert.True(users[1].RequestToTakeSlot());                               // its side is taken: the other one
		Assert.Equal(SlotUserComponent.CurrentSlotStatus.RIGHT, users[1].GetCurrentSlotStatus());
		Assert.False(users[2].RequestToTakeSlot());
		users[0].FreeSlot();
		Assert.True(users[2].RequestToTakeSlot());
		Assert.Equal(SlotUserComponent.CurrentSlotStatus.LEFT, users[2].GetCurrentSlotStatus());
		Assert.Equal(Player.position.x - 1.5f, SlotSystemComponent.main.GetLeftSideSlotPositionX());
		UnityEngine.Object.Destroy(users[1].gameObject);
		Type("frames 1");
		Assert.True(users[0].RequestToTakeSlot());                               // the dead one's slot is free
		Assert.Equal(SlotUserComponent.CurrentSlotStatus.RIGHT, users[0].GetCurrentSlotStatus());
	}

	[Fact]
	public void DeathsAreReportedOnceToSpawnersAndWaves()
	{
		Level(0, 1);
		var spawner = UnityEngine.Object.FindObjectOfType(typeof(SpawnerComponent)) as SpawnerComponent;
		spawner.totalSpawns = 3;
		var start = new GameObject("Start").AddComponent<EnableSpawnerScript>();
		start.m_spawnerComponent = spawner;
		start.Run(null);                                                          // the script's way in
		Func<EnemyBrainTemplate[]> spawned = () => UnityEngine.Object.FindObjectsOfType(typeof(EnemyBrainTemplate)).Cast<EnemyBrainTemplate>().Where(e => e.name == "SpawnedEnemy(Clone)").ToArray();
		Assert.Single(spawned());
		spawned()[0].isDead = true;                                               // Die, then StunInDeath
		spawned()[0].isDead = true;
		Assert.Equal(2, spawned().Length);                                        // one refill, not two
		var stop = new GameObject("Stop").AddComponent<DisableSpawnerScript>();
		stop.m_spawnerComponent = spawner;
		stop.Run(null);
		spawned()[1].isDead = true;
		Assert.Equal(2, spawned().Length);                                        // a disabled spawner waits

		var waves = GameObject.Find("Spawner2").GetComponent<Spawner>();
		waves.SetNumberToSpawn(2);
		waves.SetActivated(true);
		Type("frames 2");
		var wave = UnityEngine.Object.FindObjectsOfType(typeof(EnemyBrainTemplate)).Cast<EnemyBrainTemplate>().Where(e => e.name == "Spawner2Enemy(Clone)").ToArray();
		Assert.Equal(2, wave.Length);
		wave[0].isDead = true;
		Type("frames 1");
		Assert.False(waves.IsFinished());
		wave[1].isDead = true;
		Type("frames 1");
		Assert.True(waves.IsFinished());
	}

	class Counted : Script_SuperType
	{
		public int runs;
		public override void Run(GameObject inputGameObject) { runs++; }
	}

	[Fact]
	public void SpawnersRunTheirEndScriptsOnce()
	{
		Level(0, 1);
		var ends = new GameObject("Ends").AddComponent<Counted>();
		var spawner = UnityEngine.Object.FindObjectOfType(typeof(SpawnerComponent)) as SpawnerComponent;
		spawner.totalSpawns = spawner.numberToSpawn = spawner.lessThanToSpawn = 3;   // all at once; its end once fewer than 3 are left
		spawner.m_endScript = new Script_SuperType[] { ends };
		var start = new GameObject("Start").AddComponent<EnableSpawnerScript>();
		start.m_spawnerComponent = spawner;
		start.Run(null);
		EnemyBrainTemplate[] spawned = UnityEngine.Object.FindObjectsOfType(typeof(EnemyBrainTemplate)).Cast<EnemyBrainTemplate>().Where(e => e.name == "SpawnedEnemy(Clone)").ToArray();
		Assert.Equal(3, spawned.Length);
		foreach (EnemyBrainTemplate enemy in spawned) enemy.isDead = true;
		Assert.Equal(1, ends.runs);

		var waves = GameObject.Find("Spawner2").GetComponent<Spawner>();
		waves.endScript = ends;
		waves.SetNumberToSpawn(1);
		waves.SetActivated(true);
		Type("frames 2");
		UnityEngine.Object.FindObjectsOfType(typeof(EnemyBrainTemplate)).Cast<EnemyBrainTemplate>().Single(e => e.name == "Spawner2Enemy(Clone)").isDead = true;
		Type("frames 5");
		Assert.True(waves.IsFinished());
		Assert.Equal(2, ends.runs);
	}

	[Fact]
	public void PoolGivesOutItsCopiesAndTakesThemBack()
	{
		Level(0, 1);
		var pool = Enemy<Sniper>().GetComponent<ObjectPool>();
		var taken = Enumerable.Range(0, 3).Select(i => pool.GetObjectForType("PistolBullet", true)).ToList();
		Assert.All(taken, b => Assert.True(b.activeSelf && b.transform.parent == null));
		Assert.Equal(3, taken.Distinct().Count());
		Assert.Null(pool.GetObjectForType("PistolBullet", true));                 // only pooled: none left
		GameObject extra = pool.GetObjectForType("PistolBullet", false);          // else a new copy
		Assert.Equal("PistolBullet", extra.name);
		pool.PoolObject(taken[0]);
		Assert.False(taken[0].activeSelf);
		Assert.Same(taken[0], pool.GetObjectForType("PistolBullet", true));       // the copy comes back
		Assert.Null(pool.GetObjectForType("RocketBullet", false));                // not this pool's prefab
		var stray = new GameObject("Stray");
		pool.PoolObject(stray);
		Type("frames 1");
		Assert.True(stray == null);                                               // objects of no pool are destroyed
	}

	[Fact]
	public void BlowsNeverKillTheFlameThrowerButADiveDoes()
	{
		Level(0, 1);
		Descend(5);
		var flamer = Enemy<Brain_FlameThrowerEnemy>();
		RunTo(flamer.transform.position.x - 4.8f);
		Assert.True(Until(() => State(flamer).Contains("Awared"), 5, 1));
		flamer.GetComponent<HitComponent>().SetEnemydamageComponent(PlayerActionsBrain.main_.GetComponent<DamageComponent>());
		flamer.PushEvent("HIT_C_1");                                              // what the player's blade sends
		Assert.Contains("Hit", Shell.ActiveStates(flamer));
		Assert.Equal(0, flamer.GetComponent<HitComponent>().hitPoint);
		Assert.True(Until(() => !State(flamer).Contains("Hit"), 2));              // CheckHitPoint: never zero
		Assert.False(flamer.isDead);
		Assert.True(Until(() => State(flamer).Contains("Fire"), 5, 1) && Until(() => State(flamer).Contains("Awared"), 5, 1));
		Type("press JOYSTICK_01_Right", "key JOYSTICK_01_Jump");
		Assert.True(Until(() => Player.position.x > flamer.transform.position.x - 2.2f, 2, 1));
		Type("release JOYSTICK_01_Right", "press JOYSTICK_01_Down", "key JOYSTICK_01_Attack", "release JOYSTICK_01_Down", "frames 20");
		Assert.Contains("DiveInteraction", Shell.ActiveStates(flamer));
		Assert.True(flamer.isDead);
	}
}
