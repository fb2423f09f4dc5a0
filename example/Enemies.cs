// The enemies (JOBS.md E1-E6, S1-S3, T4, X1): one builder per brain, as its prefab holds it, and the
// enemy level (catalogue Level1_2): one of each enemy on its own stretch of ground, the spawners, the
// waves and the noise target. Each enemy's root is its body's centre, as the brains' sensing expects
// (side spheres 1.12 below it, HSpawner puts a spawn 1.1 above the ground).
using UnityEngine;

public static partial class Scenes
{
	const float EnemyHeight = 1.9f;

	// ---- the enemy_02 model (Brain_BaseEnemyArena, Brain_BaseEnemy, Brain_BaseEnemyNew)

	public static GameObject BaseEnemyArena(Vector3 position, Brain_BaseEnemyArena.BaseEnemyInitialEventsEnum initial = Brain_BaseEnemyArena.BaseEnemyInitialEventsEnum.PATROL_MOVE_LEFT)
	{
		GameObject root = Make("Enemy_Arena");
		Arena(root, initial, 0.5f);
		return Place(root, position);
	}

	/// <summary>An Arena brain that attacks from 1 to 2.5 units after the delay at the crouch.</summary>
	static Brain_BaseEnemyArena Arena(GameObject root, Brain_BaseEnemyArena.BaseEnemyInitialEventsEnum initial, float attackDelay)
	{
		Brain_BaseEnemyArena brain = Enemy02<Brain_BaseEnemyArena>(root);
		brain.m_baseEnemyInitialEvent = initial;
		brain.playerMinimumAttackDistance = 1f;
		brain.playerMaximumAttackDistance = 2.5f;
		brain.playerMaximumCrouchMoveDistance = 5f;
		brain.CrouchAttackDelay = attackDelay;
		brain.m_normalSightDistance = 9f;
		brain.m_normalSightAngle = 45f;
		brain.unhittableTime = 0.2f;
		return brain;
	}

	public static GameObject BaseEnemy(Vector3 position, Brain_BaseEnemy.BaseEnemyInitialEventsEnum initial = Brain_BaseEnemy.BaseEnemyInitialEventsEnum.PATROL_MOVE_LEFT)
	{
		GameObject root = Make("Enemy_Base");
		Enemy02<Brain_BaseEnemy>(root).m_baseEnemyInitialEvent = initial;
		return Place(root, position);
	}

	public static GameObject BaseEnemyNew(Vector3 position, Brain_BaseEnemyNew.BaseEnemyInitialEventsEnum initial = Brain_BaseEnemyNew.BaseEnemyInitialEventsEnum.PATROL_MOVE_LEFT)
	{
		GameObject root = Make("Enemy_New");
		Brain_BaseEnemyNew brain = Enemy02<Brain_BaseEnemyNew>(root);
		brain.m_baseEnemyInitialEvent = initial;
		brain.m_normalSightDistance = 9f;
		brain.m_normalSightAngle = 45f;
		brain.unhittableTime = 0.2f;
		return Place(root, position);
	}

	/// <summary>The root of an enemy_02 prefab (tag and layer ENEMY) with the brain, its components and
	/// children: the model (clips, event receivers, weapon, bones, mesh with its DisablerComponent), the
	/// sliced chunks, the sound and blood particle objects and the root motion bone.</summary>
	static T Enemy02<T>(GameObject root) where T : EnemyBrainTemplate
	{
		Body(root, 3);
		CombatComponent combat = root.AddComponent<CombatComponent>();
		combat.m_currentWeaponSphereOffsetLeft = new Vector3(-1, 0, 0);
		combat.m_currentWeaponSphereOffsetRight = new Vector3(1, 0, 0);
		combat.m_currentWeaponSphereRadius = 0.8f;
		root.AddComponent<MovementSlotUserComponent>();
		root.AddComponent<SlotUserComponent>();
		T brain = Brain<T>(root);

		GameObject model = Make("enemy_02", root);
		Model(model, "enemy_02");
		model.AddComponent<AnimationEventsManagerComponent>();
		model.AddComponent<RagdollTest>();
		Bones(model);
		Mesh("enemy_02", model);
		WeaponEnabledManagerComponent weapons = model.AddComponent<WeaponEnabledManagerComponent>();
		weapons.m_weaponOwnerGameObject = root;
		weapons.weaponCollisionComponentLeft = Weapon("WeaponLeft", model, CombatComponent.Direction.Left);
		weapons.weaponCollisionComponentRight = Weapon("WeaponRight", model, CombatComponent.Direction.Right);

		Chunk(root, "horiz_up", "Bip001 Spine/Bip001 Spine1/Particle_Prefab_Blood_Slice_Horizontal_Up");
		Chunk(root, "horiz_down", "Bip001 Spine/Particle_Prefab_Blood_Slice_Horizontal_Down", "Bip001 Pelvis/Particle_Prefab_Blood_Slice_Horizontal_Down");
		Chunk(root, "vert_left", "Bip001 Spine/Bip001 Spine1/Particle_Prefab_Blood_Slice_Vertical_Left");
		Chunk(root, "vert_right", "Bip001 Spine/Bip001 Spine1/Particle_Prefab_Blood_Slice_Vertical_Right");
		return brain;
	}

	/// <summary>A sliced piece: its "sliced" clip, ragdoll and hidden mesh; its bones (child 0, inactive
	/// until the slice ragdolls them) hold the blood particles at the given paths.</summary>
	static void Chunk(GameObject root, string part, params string[] particles)
	{
		GameObject chunk = Make("enemy_02_sliced_" + part, root);
		Model(chunk, "enemy_02_sliced_" + part);
		chunk.AddComponent<RagdollTest>();
		chunk.AddComponent<SkinnedMeshRenderer>().enabled = false;
		GameObject bones = Make("Bip001", chunk);
		RagdollBone(bones);
		foreach (string path in particles)
		{
			string[] names = path.Split('/');
			Particle(names[names.Length - 1], Chain(bones, names[..^1]));
		}
		bones.SetActive(false);
	}

	// ---- the enemy_04 model (Sniper, RocketLuncher)

	public static GameObject Sniper(Vector3 position)
	{
		GameObject root = Make("Enemy_Sniper");
		Transform firePoint;
		ParticleSystem muzzle;
		Light flash;
		Enemy04(root, "PistolBullet", out firePoint, out muzzle, out flash);
		Sniper brain = Brain<Sniper>(root);
		brain.bullet_fire_point_ = firePoint;
		brain.muzzle_flash_particle_ = muzzle;
		brain.muzzle_flash_PointLight_ = flash;
		brain.direction = CommonTypes.DirectionEnum.LEFT;
		return Place(root, position);
	}

	public static GameObject RocketLuncher(Vector3 position)
	{
		GameObject root = Make("Enemy_RocketLuncher");
		Transform firePoint;
		ParticleSystem muzzle;
		Light flash;
		Enemy04(root, "RocketBullet", out firePoint, out muzzle, out flash);
		RocketLuncher brain = Brain<RocketLuncher>(root);
		brain.bullet_fire_point_ = brain.rifle_transform = firePoint;
		brain.muzzle_flash_particle_ = muzzle;
		brain.muzzle_flash_PointLight_ = flash;
		brain.direction = CommonTypes.DirectionEnum.LEFT;
		return Place(root, position);
	}

	/// <summary>A ranged enemy_04 without its brain: the LineRenderer laser, AnimationBlender aim, the
	/// ranged weapon with its pool of bullets, the fire point with the muzzle flash, and the enemy_04
	/// model (melee event on SniperMelee).</summary>
	static void Enemy04(GameObject root, string bullet, out Transform firePoint, out ParticleSystem muzzle, out Light flash)
	{
		Body(root, 1);
		root.AddComponent<CapsuleCollider>().enabled = false;
		root.AddComponent<AnimationBlender>();
		root.AddComponent<LineRenderer>().enabled = false;
		Ranged(root, bullet);

		GameObject model = Make("enemy_04", root);
		Model(model, "enemy_04");
		model.AddComponent<AnimationEventsManagerComponent>();
		model.AddComponent<SniperMelee>();
		model.AddComponent<RagdollTest>();
		Bones(model);
		Mesh("enemy_04", model);

		GameObject point = Make("FirePoint", root);
		point.transform.localPosition = new Vector3(0.8f, 0.3f, 0);
		firePoint = point.transform;
		muzzle = Particle("Particle_Prefab_MuzzleFlash", point);
		flash = Add<Light>("MuzzleFlashLight", point);
		flash.enabled = false;
	}

	// ---- the enemy03_var1 model (Brain_FlameThrowerEnemy, Ghasem)

	public static GameObject FlameThrower(Vector3 position)
	{
		GameObject root = Make("Enemy_FlameThrower");
		Body(root, 3);
		root.AddComponent<CapsuleCollider>().enabled = false;
		CombatComponent combat = root.AddComponent<CombatComponent>();
		combat.m_currentWeaponSphereOffsetLeft = new Vector3(-2, 0, 0);
		combat.m_currentWeaponSphereOffsetRight = new Vector3(2, 0, 0);
		combat.m_currentWeaponSphereRadius = 1.5f;
		Brain_FlameThrowerEnemy brain = Brain<Brain_FlameThrowerEnemy>(root);
		brain.direction = CommonTypes.DirectionEnum.LEFT;
		brain.not_fire_time_ = 1.5f;

		GameObject model = Enemy03(root);
		WeaponEnabledManagerComponent weapons = model.AddComponent<WeaponEnabledManagerComponent>();
		weapons.m_weaponOwnerGameObject = root;
		weapons.weaponCollisionComponentLeft = Weapon("FlameLeft", model, CombatComponent.Direction.Left);
		weapons.weaponCollisionComponentRight = Weapon("FlameRight", model, CombatComponent.Direction.Right);
		GameObject hand = model.transform.Find("Bip001/Bip001 Spine/Bip001 Spine1/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Bip001 Prop1").gameObject;
		brain.flame_start_particle_system_ = Particle("Particle_Prefab_Flame_Start", hand);
		brain.flame_particle_system_ = Particle("Particle_Prefab_Flame", hand);
		return Place(root, position);
	}

	/// <summary>The prototype turret: crouches, turns to the player it sees and shoots
	/// (RangedWeaponComponent.Fire(transform)). It also holds the prototype EnemyDamage.</summary>
	public static GameObject Ghasem(Vector3 position)
	{
		GameObject root = Make("Enemy_Ghasem");
		Body(root, 1);
		Ranged(root, "PistolBullet");
		root.AddComponent<Ghasem>();
		root.AddComponent<EnemyDamage>().hitpoint = 5;
		Enemy03(root, false);
		root.transform.rotation = Quaternion.Euler(0, 180, 0);
		return Place(root, position);
	}

	static GameObject Enemy03(GameObject root, bool disabler = true)
	{
		GameObject model = Make("enemy03_var1", root);
		Model(model, "enemy03_var1");
		model.AddComponent<AnimationEventsManagerComponent>();
		model.AddComponent<RagdollTest>();
		GameObject spine1 = Bones(model);
		GameObject prop = Chain(spine1, "Bip001 R Clavicle", "Bip001 R UpperArm", "Bip001 R Forearm", "Bip001 R Hand", "Bip001 Prop1");
		Particle("Particle_Prefab_Spark", prop);
		Mesh("enemy_03_shutgunner", model, disabler);
		return model;
	}

	/// <summary>The demo state machine: idles (its patrol and TimeController slow motion are never reached).</summary>
	public static GameObject AhfEnemy(Vector3 position)
	{
		GameObject root = Make("AhfEnemy");
		CharacterController controller = root.AddComponent<CharacterController>();
		controller.radius = 0.4f;
		controller.height = EnemyHeight;
		root.AddComponent<TimeController>();
		root.AddComponent<AhfEnemy>();
		return Place(root, position);
	}

	static GameObject Place(GameObject root, Vector3 position)
	{
		root.transform.position = position;
		return root;
	}

	// ---- parts

	/// <summary>Tag and layer ENEMY, CharacterController (the body round the root), navigation, damage,
	/// hit points, root motion, the interaction point, the events manager and the checkpoint snapshot.</summary>
	static void Body(GameObject root, float hitPoints)
	{
		root.tag = "ENEMY";
		root.layer = 9;
		CharacterController controller = root.AddComponent<CharacterController>();
		controller.radius = 0.4f;
		controller.height = EnemyHeight;
		root.AddComponent<CharacterControllerNavigation>();
		root.AddComponent<DamageComponent>().currentDamage = 10;
		root.AddComponent<HitComponent>().hitPoint = hitPoints;
		root.AddComponent<RootMotionController>();
		root.AddComponent<Component_Interaction>();
		root.AddComponent<BaseEnemyExtrinsicEventsManager>();
		Make("root_motion", root);
		Add<SoundComponent>("SoundObject", root);
		GameObject particles = Make("ParticlesObject", root);
		foreach (string blood in new[] { "Blood_01", "Blood_02", "Blood_03", "Blood_HitEffect_01" })
			Particle("Particle_Prefab_" + blood, particles);
	}

	/// <summary>The brain, then the checkpoint snapshot of the root's transform and the brain.</summary>
	static T Brain<T>(GameObject root) where T : EnemyBrainTemplate
	{
		T brain = root.AddComponent<T>();
		root.AddComponent<CheckpointUserComponent>().checkpoint_components_array = new Component[] { root.transform, brain };
		return brain;
	}

	/// <summary>Bip001/Bip001 Spine/Bip001 Spine1 (the blood particles of the paired kills)/Bip001 Neck;
	/// the pelvis and the neck are the ragdoll's bodies.</summary>
	static GameObject Bones(GameObject model)
	{
		GameObject spine1 = Chain(model, "Bip001", "Bip001 Spine", "Bip001 Spine1");
		RagdollBone(model.transform.Find("Bip001").gameObject);
		foreach (string blood in new[] { "Kusarigama", "StealthKill_02", "StealthKill_Jump_Flow" })
			Particle("Particle_Prefab_Blood_" + blood, spine1);
		GameObject neck = Make("Bip001 Neck", spine1);
		RagdollBone(neck);
		Particle("Particle_Prefab_Blood_DiveKill", neck);
		Particle("Particle_Prefab_Blood_StealthKill_Blood", neck);
		return spine1;
	}

	/// <summary>A ragdoll body as the prefab holds it: kinematic, its collider off until RagdollTest lets it fall.</summary>
	static void RagdollBone(GameObject bone)
	{
		bone.AddComponent<Rigidbody>().isKinematic = true;
		bone.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
		bone.collider.enabled = false;
	}

	/// <summary>The skinned mesh; its visibility switches the enemy on and off (DisablerComponent, X1).</summary>
	static void Mesh(string name, GameObject model, bool disabler = true)
	{
		GameObject mesh = Make(name, model);
		mesh.AddComponent<SkinnedMeshRenderer>();
		if (disabler) mesh.AddComponent<DisablerComponent>();
	}

	static ParticleSystem Particle(string name, GameObject parent)
	{
		return Add<ParticleSystem>(name, parent);
	}

	/// <summary>RangedWeaponComponent with the pool of its bullets.</summary>
	static void Ranged(GameObject root, string bullet)
	{
		root.AddComponent<RangedWeaponComponent>().bulletType = bullet;
		root.AddComponent<ObjectPool>().objectPrefabs = new[] { bullet == "RocketBullet" ? RocketBullet() : PistolBullet() };
	}

	static readonly string[] BulletTargets = { "GROUND", "WALL", "PLAYER" };

	static GameObject PistolBullet()
	{
		GameObject bullet = Host.Prefab("PistolBullet");
		bullet.AddComponent<BulletMovement>().speed = 15;
		bullet.AddComponent<BulletCollision>().sensitiveTypes = BulletTargets;
		return bullet;
	}

	/// <summary>The rocket flies at its target and on impact explodes: particle, sound, a one-frame area
	/// effect on the enemies around.</summary>
	static GameObject RocketBullet()
	{
		GameObject rocket = Host.Prefab("RocketBullet");
		BulletMovement movement = rocket.AddComponent<BulletMovement>();
		movement.speed = 8;
		rocket.AddComponent<BulletCollision>().sensitiveTypes = BulletTargets;
		rocket.AddComponent<SoundComponent>().soundGroups = new[] { new SoundGroup { sounds = new[] { new AudioClip { name = "RocketExplosion" } } } };
		AreaEffectComponent area = rocket.AddComponent<AreaEffectComponent>();
		area.areaEffectSphereRadius = 2;
		area.areaEffectEvent = "HIT_RANDOM_DIRECTION";
		Particle("Particle_Prefab_Rocket_Explosion", rocket);
		Add<MeshRenderer>("Rocket", rocket);
		return rocket;
	}

	// ---- level objects of the enemy jobs

	/// <summary>An invisible trigger box that turns patrols.</summary>
	static GameObject Marker(string name, Vector3 position)
	{
		GameObject marker = Make(name, null, "PATROL_MARKER");
		marker.transform.position = position;
		marker.transform.localScale = new Vector3(0.5f, 2, 4);
		marker.AddComponent<BoxCollider>().isTrigger = true;
		return marker;
	}

	static BoxCollider Trigger(string name, Vector3 position)
	{
		GameObject trigger = Make(name);
		trigger.transform.position = position;
		trigger.transform.localScale = new Vector3(1, 4, 4);
		BoxCollider box = trigger.AddComponent<BoxCollider>();
		box.isTrigger = true;
		return box;
	}

	/// <summary>An Arena enemy kept as a prefab asset for the spawners: it falls in at the crouch and
	/// dies from one blow.</summary>
	static GameObject SpawnPrefab(string name)
	{
		GameObject prefab = Host.Prefab(name);
		Arena(prefab, Brain_BaseEnemyArena.BaseEnemyInitialEventsEnum.NORMAL, 1f);
		prefab.GetComponent<HitComponent>().hitPoint = 1;
		return prefab;
	}

	// The descent of Level1_2: floor k has its top at y = -30k and its left ledge at x = -30 - 24k (floor 0
	// is the common ground). Running left off floor k-1 the player lands near x = ledge + 10 of floor k;
	// the floor's enemy stands far enough right of that to sleep until the player walks to it.
	public const float FloorDrop = 30, FloorStep = 24;

	public static Vector3 OnFloor(int floor, float x, float y = EnemyHeight / 2)
	{
		return new Vector3(-30 - FloorStep * floor + x, -FloorDrop * floor + y, 0);
	}

	static void Floor(int floor, bool wall = true)
	{
		Box("Floor" + floor, "GROUND", OnFloor(floor, 23, -0.5f), new Vector3(46, 1, 4));
		if (wall) Box("Wall" + floor, "WALL", OnFloor(floor, 45.5f, 2), new Vector3(1, 4, 4));
		// Where the player lands from the floor above: respawns put him back here.
		Checkpoint(OnFloor(floor, 10, 1), false).transform.localScale = new Vector3(12, 2, 4);
	}

	/// <summary>Level1_2: on floor 0 the Arena enemy (right of the start); down the descent to the left one
	/// floor for each job: Brain_BaseEnemy, Brain_BaseEnemyNew (with an Arena one it alerts), Sniper,
	/// RocketLuncher, FlameThrower, the prototypes, the trigger spawner, the spawners and waves, the noise.</summary>
	static partial void EnemyLevel()
	{
		Add<MovementSlotOwnerComponent>("MovementSlotOwner");
		GameObject.Find("MainCamera").GetComponent<MainCameraComponent>().m_moveSpeed = 40;
		Checkpoint(new Vector3(0, 1, 0), true);

		// E1, floor 0: the Arena enemy patrols between a marker and a wall.
		Marker("PatrolMarker", new Vector3(10, 1, 0));
		Box("ArenaWall", "WALL", new Vector3(20.5f, 2, 0), new Vector3(1, 4, 4));
		BaseEnemyArena(new Vector3(15, EnemyHeight / 2, 0));

		// E1, floor 1: Brain_BaseEnemy patrols between a marker and the floor's right ledge.
		Floor(1, false);
		Marker("PatrolMarker1", OnFloor(1, 27, 1));
		BaseEnemy(OnFloor(1, 38), Brain_BaseEnemy.BaseEnemyInitialEventsEnum.PATROL_MOVE_RIGHT);

		// E1, floor 2: Brain_BaseEnemyNew patrols; the Arena enemy behind it looks at the wall until alerted.
		Floor(2);
		BaseEnemyNew(OnFloor(2, 36));
		BaseEnemyArena(OnFloor(2, 42), Brain_BaseEnemyArena.BaseEnemyInitialEventsEnum.PATROL_INPLACE_RIGHT);

		// E2, E3, E4: the ranged enemies face the way the player comes.
		Floor(3);
		Sniper(OnFloor(3, 40));
		Floor(4);
		RocketLuncher(OnFloor(4, 40));
		Floor(5);
		FlameThrower(OnFloor(5, 40));

		// E6: the prototypes.
		Floor(6);
		Ghasem(OnFloor(6, 40));
		AhfEnemy(OnFloor(6, 43));
		Make("PrototypeAttacker").AddComponent<PlayerAttack>().transform.position = OnFloor(6, 38);

		// S1: the trigger spawner releases three enemies, one at a time, as they die.
		Floor(7);
		SpawnerComponent spawner = Trigger("TriggerSpawner", OnFloor(7, 24, 2)).gameObject.AddComponent<SpawnerComponent>();
		spawner.spawnType = SpawnPrefab("SpawnedEnemy");
		spawner.spawnPoints = new[] { Make("SpawnPointA"), Make("SpawnPointB") };
		spawner.spawnPoints[0].transform.position = OnFloor(7, 36);
		spawner.spawnPoints[1].transform.position = OnFloor(7, 40);
		spawner.totalSpawns = 3;
		spawner.numberToSpawn = 1;
		spawner.lessThanToSpawn = 1;

		// S2: a SpawnerTrigger starts one spawner; further on, a WaveManager runs two waves of another.
		Floor(8);
		SpawnerTrigger(Spawner("Spawner1", 1, OnFloor(8, 34)), OnFloor(8, 20, 2));
		Spawner waves = Spawner("Spawner2", 0, OnFloor(8, 40), OnFloor(8, 43));
		WaveManager manager = Trigger("WaveManager", OnFloor(8, 24, 2)).gameObject.AddComponent<WaveManager>();
		foreach (int count in new[] { 1, 2 })
		{
			var wave = new WaveManager.WaveEntry { waveDelay = 0.5f };
			wave.subwaves.Add(new WaveManager.SubWave { spawner = waves, numberToSpawn = count });
			manager.waves.Add(wave);
		}

		// T4: ThrowTest throws the scene's Shuriken along a drag; the target it hits makes a noise that
		// reaches the enemies within 20 units.
		Floor(9);
		GameObject thrower = Make("ShurikenThrower");
		thrower.AddComponent<ThrowTest>();
		thrower.transform.position = OnFloor(9, 12, 1);
		GameObject shuriken = Make("Shuriken", null, "SHURIKEN");
		shuriken.transform.position = OnFloor(9, 12, 1);
		shuriken.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		shuriken.AddComponent<BoxCollider>();
		shuriken.AddComponent<Rigidbody>().useGravity = false;
		shuriken.AddComponent<ShurikenNavigation>().m_enabled = false;
		GameObject target = Box("TargetHit", "Untagged", OnFloor(9, 18, 1), new Vector3(0.5f, 2, 1));
		target.AddComponent<TargetHit>();
		BaseEnemyArena(OnFloor(9, 10), Brain_BaseEnemyArena.BaseEnemyInitialEventsEnum.PATROL_INPLACE_LEFT);
		BaseEnemyArena(OnFloor(9, 30), Brain_BaseEnemyArena.BaseEnemyInitialEventsEnum.PATROL_INPLACE_RIGHT);
		Exit(OnFloor(9, 44, 2), new Vector3(1, 4, 4));                 // the bottom floor's end
	}

	/// <summary>A Spawner whose children tagged SPAWNPOINT are its spawn points.</summary>
	static Spawner Spawner(string name, int number, params Vector3[] points)
	{
		GameObject go = Make(name);
		foreach (Vector3 point in points)
			Make("SpawnPoint", go, "SPAWNPOINT").transform.position = point;
		Spawner spawner = go.AddComponent<Spawner>();
		spawner.prefab = SpawnPrefab(name + "Enemy");
		spawner.numberToSpawn = number;
		return spawner;
	}

	static void SpawnerTrigger(Spawner spawner, Vector3 position)
	{
		BoxCollider box = Trigger("SpawnerTrigger", position);
		box.transform.parent = spawner.transform;
		box.gameObject.AddComponent<SpawnerTrigger>();
	}

	/// <summary>Chapter 2, the arena (S3): HSpawner's subwaves come out of two doors; the checkpoint moves
	/// on as each is cleared and clearing the last ends the level (LEVEL_COMPLETED, the music fades).</summary>
	static partial void ArenaLevel()
	{
		GameObject avatar = GameObject.Find("MainPlayer/PlayerAvatar");
		if (avatar.transform.Find("Managers") == null)
		{
			GameObject managers = Make("Managers", avatar);
			Add<AudioSource>("MusicsManager", managers).gameObject.AddComponent<MusicsManager>();
			managers.AddComponent<Managers>();
		}
		Box("ArenaWallLeft", "WALL", new Vector3(-14, 2, 0), new Vector3(1, 4, 4));
		Box("ArenaWallRight", "WALL", new Vector3(14, 2, 0), new Vector3(1, 4, 4));

		HSpawner spawner = Add<HSpawner>("HSpawner");
		spawner.bossTextLabel = Label("BossText", GameObject.Find("LevelPlayerHUD"), "").GetComponent<UILabel>();
		spawner.waveCheckpoint = Add<Checkpoint>("WaveCheckpoint");
		spawner.waveCheckpoint.transform.position = new Vector3(0, 0.9f, 0);
		Transform left = Door("DoorLeft", -10), right = Door("DoorRight", 10);
		GameObject prefab = SpawnPrefab("ArenaEnemy");
		for (int n = 0; n < 2; n++)
		{
			var subWave = new HSpawner.SubWave { delay = 1, maxAliveSpawns = 2 };
			subWave.spawnEntitys.Add(new HSpawner.SpawnEntity { prefab = prefab, spawnPosition = left, direction = CommonTypes.DirectionEnum.RIGHT });
			subWave.spawnEntitys.Add(new HSpawner.SpawnEntity { prefab = prefab, spawnPosition = right, direction = CommonTypes.DirectionEnum.LEFT, spawnTime = 0.5f });
			spawner.wave.subWaves.Add(subWave);
		}
	}

	/// <summary>A spawn position of the arena with its door, which opens as an enemy comes out.</summary>
	static Transform Door(string name, float x)
	{
		GameObject position = Make(name);
		GameObject door = Make("boss_door", position);
		Model(door, "boss_door");
		position.AddComponent<SpawnerDoorComponent>().doorObject = door;
		position.transform.position = new Vector3(x, 2, 0);
		return position.transform;
	}
}
