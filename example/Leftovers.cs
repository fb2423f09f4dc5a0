// Scene 12 "Leftovers": one of each script that has a job but that no other scene holds, each with the
// objects it expects, on a level (BuildLevel; the spawn manager puts the player at x 8). On his way to the
// right: a weightless debris, the switch of a moving ground, the tutorial hint triggers; behind him a base
// enemy whose animation events pass through EventManagerComponent; far away the trigger that parents what
// falls into it, the menu decorations, and a puff that destroys itself.
using UnityEngine;

public static partial class Scenes
{
	public const int Leftovers = 12;

	public static void BuildLeftovers()
	{
		BuildLevel();
		// The HUD's orb counter reads the catalogue level's orbs, and this scene is no catalogue level.
		Object.DestroyImmediate(GameObject.Find("OrbCounter").GetComponent<OrbCounterComponent>());
		Add<MovementSlotOwnerComponent>("MovementSlotOwner");

		// P1: the player is put on the ground under the spawn point, unless the camera package keeps its changes.
		GameObject package = Make("MainCameraPackage");
		package.AddComponent<KeepChanges>();
		GameObject.Find("MainCamera").transform.parent = package.transform;
		GameObject spawn = Make("SpawnPoint");
		spawn.transform.position = new Vector3(8, 2.5f, 2);
		Add<MainPlayerLevelStartSpawnManager>("LevelStartSpawnManager").spawn_point_ = spawn;

		// A1: the listener beside the camera (in its package) stands at the player; the other follows the camera.
		Add<AudioListenerComponent>("AudioListener", package);
		GameObject follower = Make("AudioListenerFollower");
		follower.transform.position = new Vector3(0, 0, -5);
		follower.AddComponent<AudioListenerPlayerFollowerScript>();

		// D1: a weightless debris that the player's body pushes away.
		GameObject debris = Make("Debris");
		debris.transform.position = new Vector3(12, 1, 0);
		debris.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		debris.AddComponent<BoxCollider>().isTrigger = true;
		debris.AddComponent<Rigidbody>().useGravity = false;
		debris.AddComponent<NoGravityDestructible>();

		// L1: the switch (a player trigger) starts the moving ground beside it and switches itself off.
		GameObject group = Make("SwitchGroup");
		group.transform.position = new Vector3(16, 0, 0);
		GameObject switchObject = Make("Switch", group);
		switchObject.transform.localPosition = new Vector3(0, 1.5f, 0);
		switchObject.transform.localScale = new Vector3(0.5f, 3, 4);
		switchObject.AddComponent<BoxCollider>().isTrigger = true;
		TriggerComponent trigger = switchObject.AddComponent<TriggerComponent>();
		trigger.m_playerCollisionEnabled = true;
		GameObject ground = Make("MovingGround", group);
		ground.transform.localPosition = new Vector3(4, 4, 0);
		ground.transform.localScale = new Vector3(3, 0.5f, 4);
		ground.AddComponent<BoxCollider>();
		MovingComponent moving = ground.AddComponent<MovingComponent>();
		moving.m_moveVector = new Vector3(0, 3, 0);
		moving.m_speed = 2;
		moving.m_delay = 1;
		moving.enabled = false;
		Chapter03Level09SwitchMovingGroundScript script = Add<Chapter03Level09SwitchMovingGroundScript>("SwitchScript", group);
		script.moving_component_ = moving;
		trigger.m_onEnterScript = script;

		// U20: the swipe hint shown between two triggers (touch gestures only); it has one child, so it is hidden whole.
		GameObject hint = Make("SwipeHint");
		hint.transform.position = UIPosition + new Vector3(0, 200, 0);
		Add<UISprite>("Finger", hint).spriteName = "Tutorial_Swipe";
		hint.SetActive(false);
		TutorialAnimation animation = Add<TutorialAnimation>("TutorialAnimation");
		animation.animationObject = hint;
		Trigger("HintStart", new Vector3(22, 1.5f, 0), Make("HintStartScript").AddComponent<StartTutorialAnimationTriggerScript>()).m_onEnterScript.GetComponent<StartTutorialAnimationTriggerScript>().tutorial = animation;
		Trigger("HintEnd", new Vector3(26, 1.5f, 0), Make("HintEndScript").AddComponent<EndTutorialAnimationTriggerScript>()).m_onEnterScript.GetComponent<EndTutorialAnimationTriggerScript>().tutorial = animation;

		// E1: behind the player, a base enemy patrols between a wall and a marker, out of his sight: its model's events (PATROL_TURN_...) reach the brain through EventManagerComponent
		// instead of AnimationEventsManagerComponent. RagdollController sits on its root beside RootMotionController.
		Box("EnemyWall", "WALL", new Vector3(-7.5f, 2, 0), new Vector3(1, 4, 4));
		Marker("EnemyMarker", new Vector3(-2, 1, 0));
		GameObject enemy = BaseEnemy(new Vector3(-4, EnemyHeight / 2, 0));
		GameObject model = enemy.transform.Find("enemy_02").gameObject;
		Object.DestroyImmediate(model.GetComponent<AnimationEventsManagerComponent>());
		model.AddComponent<EventManagerComponent>();
		enemy.AddComponent<RagdollController>();

		// L8: far away, a crate falls through a trigger that parents it while it is inside, onto its floor.
		Box("CrateFloor", "GROUND", new Vector3(100, -0.5f, 0), new Vector3(4, 1, 4));
		GameObject zone = Make("ParentSetZone");
		zone.transform.position = new Vector3(100, 4, 0);
		zone.transform.localScale = new Vector3(2, 1, 4);
		zone.AddComponent<BoxCollider>().isTrigger = true;
		zone.AddComponent<ParentSetComponent>();
		GameObject crate = Make("Crate");
		crate.transform.position = new Vector3(100, 8, 0);
		crate.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		crate.AddComponent<BoxCollider>();
		crate.AddComponent<Rigidbody>();

		// Menu decorations on an NGUI panel far away: the katana slides in along its slope, the play button turns.
		GameObject menu = Make("MenuDecorations");
		menu.transform.position = UIPosition + new Vector3(0, 300, 0);
		GameObject katana = Make("Katana", menu);
		katana.transform.localPosition = new Vector3(245, 40, 0);
		MenuKatana slide = katana.AddComponent<MenuKatana>();
		slide.katana = katana.transform;
		slide.splashSpeed = 200;
		slide.timeToStart = 0.5f;
		Add<PlayButtonRotate>("PlayButtonShuriken", menu).rotateSpeed = 90;

		// X2: a smoke puff that destroys itself after a second.
		GameObject puff = Make("SmokePuff");
		puff.transform.position = new Vector3(0, -3000, 0);
		puff.AddComponent<ParticleSystem>();
		puff.AddComponent<SelfDestruction>().destructionTime = 1;
	}
}
