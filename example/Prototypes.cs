// Scene 11 "Prototypes": one of each test or prototype script that no level holds, each with the
// objects it expects. The standalone player (MainPlayer_old) has its own floor far from the rest; the
// touch sensors read the screen; the trigger scripts lie on the runner's path (SimpleMove, axis
// Horizontal); the OnGUI screens draw through GUI.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	public const int Prototypes = 11;
	public static readonly Vector3 OldPlayerStart = new Vector3(500, 1, 0);
	public static readonly Vector3 RunnerStart = new Vector3(300, 1, 0);

	public static void BuildPrototypes()
	{
		GameObject camera = Make("Main Camera", null, "MainCamera");
		Add<Camera>(camera);
		camera.transform.position = new Vector3(300, 2, -10);

		// P19: MainPlayer_old runs alone (Z left, Slash right, both jump, double tap dash): a
		// CharacterController that rests on its floor, untagged so that no other script takes it for the player.
		Box("OldPlayerFloor", "GROUND", new Vector3(500, -0.5f, 0), new Vector3(60, 1, 4));
		GameObject old = Make("OldPlayer");
		old.transform.position = OldPlayerStart;
		CharacterController controller = old.AddComponent<CharacterController>();
		controller.radius = 0.4f;
		controller.height = 2f;
		MainPlayer_old player = old.AddComponent<MainPlayer_old>();
		player.movementSpeed = 5;
		player.movementDampFactor = 0.5f;
		player.runSpeed = 8;
		player.gravity = 0.5f;
		player.jumpVerticalSpeed = 10;
		player.jumpNavigationSpeed = 4;
		player.jumpNavigationDampFactor = 0.1f;
		player.dashSpeed = 20;

		// The runner: a PLAYER-tagged CharacterController that SimpleMove slides along x, through the triggers.
		GameObject runner = Make("Runner", null, "PLAYER");
		runner.transform.position = RunnerStart;
		runner.AddComponent<CharacterController>().radius = 0.5f;
		runner.AddComponent<SimpleMove>();
		runner.AddComponent<MainPlayer_Teta>();
		runner.AddComponent<ObjectPool>();                        // Score3DTextComponent gives itself back to it

		Add<MovingPlatformTriggerComponent>(Trigger("MovingPlatformTrigger", new Vector3(305, 1, 0)).gameObject);
		NextPlatformTrigger next = Trigger("NextPlatformTrigger", new Vector3(310, 1, 0)).gameObject.AddComponent<NextPlatformTrigger>();
		next.NextPlatform = Box("NextPlatform", null, new Vector3(310, -20, 0), new Vector3(4, 1, 4));
		next.NextPlatformPosition = new Vector3(314, -0.5f, 0);
		ButtonTrigger button = Trigger("ButtonTrigger", new Vector3(320, 1, 0)).gameObject.AddComponent<ButtonTrigger>();
		button.Platform = Box("ButtonPlatform", null, new Vector3(320, -20, 0), new Vector3(4, 1, 4));
		button.PlatformPosition = new Vector3(324, -0.5f, 0);
		button.TimeToWait = 1;

		// Script_LevelComplete at the end of the run: locks the runner and shows the point screen.
		GameObject end = Trigger("LevelCompleteTrigger", new Vector3(330, 1, 0)).gameObject;
		TriggerComponent trigger = end.AddComponent<TriggerComponent>();
		trigger.m_playerCollisionEnabled = true;
		trigger.m_singleUse = true;
		Script_LevelComplete complete = end.AddComponent<Script_LevelComplete>();
		complete.m_mainPlayer = runner;
		trigger.m_onEnterScript = complete;
		end.AddComponent<Script_PointScreen>().enabled = false;

		// A crate that falls through a trigger zone onto its floor (MyTriggerScript, BoxPhysicsTest).
		Box("CrateFloor", "GROUND", new Vector3(350, -0.5f, 0), new Vector3(4, 1, 4));
		Trigger("CrateGate", new Vector3(350, 4, 0));
		GameObject crate = Make("Crate");
		crate.transform.position = new Vector3(350, 8, 0);
		crate.AddComponent<BoxCollider>();
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<BoxPhysicsTest>();
		crate.AddComponent<MyTriggerScript>();

		// The old weapon spheres (MainPlayerCombatComponent and its _Beta/_Gama twins) beside an enemy on the right.
		GameObject fighter = Make("OldFighter");
		fighter.transform.position = new Vector3(370, 1, 0);
		MainPlayerCombatComponent combat = fighter.AddComponent<MainPlayerCombatComponent>();
		combat.wakizashi_sphereOffset = new Vector3(1.5f, 0, 0);
		combat.wakizashi_sphereRadius = 1;
		combat.wakizashi_damage = 10;
		MainPlayerCombatComponent_Beta beta = fighter.AddComponent<MainPlayerCombatComponent_Beta>();
		beta.wakizashi_sphereOffset = combat.wakizashi_sphereOffset; beta.wakizashi_sphereRadius = 1; beta.wakizashi_damage = 10;
		MainPlayerCombatComponent_Gama gama = fighter.AddComponent<MainPlayerCombatComponent_Gama>();
		gama.wakizashi_sphereOffset = combat.wakizashi_sphereOffset; gama.wakizashi_sphereRadius = 1; gama.wakizashi_damage = 10;
		Box("TrainingDummy", "ENEMY", new Vector3(372, 1, 0), new Vector3(1, 2, 1));

		// The touch-screen sensors and services, and the swipe component with its HUD shuriken button.
		GameObject sensors = Make("TouchSensors");
		sensors.transform.position = new Vector3(0, -2000, 0);
		sensors.AddComponent<MainplayerTouchScreenSensorComponent>();
		sensors.AddComponent<MainplayerTouchScreenNavigationSensorComponent>();
		GameObject hud = Make("GameScreenGUIManager");
		hud.transform.position = UIPosition + new Vector3(0, -300, 0);
		UISprite shuriken = Add<UISprite>("ShurikenButton", hud);
		shuriken.spriteName = "Shuriken_Button";
		hud.AddComponent<GameScreenGUIComponent>().rangedWeaponSprite = shuriken;
		sensors.AddComponent<MainplayerTouchScreenGUITouchSensorComponent>().gameScreenGUIManager = hud;
		MainPlayerSwipeComponent swipe = sensors.AddComponent<MainPlayerSwipeComponent>();
		swipe.gameScreenGUIManager = hud;
		swipe.swipeScreenMinimumSpeed = 100;
		swipe.swipeSelectDirectionTime = 0.1f;
		swipe.positionIndicator = Host.Prefab("PositionIndicator");   // dropped where the mouse drags
		sensors.AddComponent<TouchScreenService>();
		sensors.AddComponent<ScreenPointsService>();
		sensors.AddComponent<Services>();
		sensors.AddComponent<TouchScreenPointsService>();

		// hack-text's MainMenu: the OnGUI level list of the first builds.
		MainMenu list = Make("LevelList").AddComponent<MainMenu>();
		list.level01 = "MainMenu";
		list.level02 = list.level03 = list.level04 = list.level05 = string.Empty;
		list.level06 = list.level07 = list.level08 = list.level09 = list.level10 = string.Empty;

		// Start-time tweaks: Dumpster places its cube, RenderQueueTest draws last, AndroidButtonPositionFix
		// centres its button, PhysicsVisualHider hides the physics shapes (the tagged boxes above).
		GameObject dumpster = Make("Dumpster");
		dumpster.transform.position = new Vector3(0, -3000, 0);
		dumpster.AddComponent<Dumpster>().Cube = Make("DumpsterCube");
		GameObject overlay = Make("Overlay");
		overlay.transform.position = new Vector3(0, -3000, 0);
		overlay.AddComponent<MeshRenderer>();
		overlay.AddComponent<RenderQueueTest>();
		GameObject android = Make("AndroidButtonBar");
		android.transform.position = UIPosition + new Vector3(0, -400, 0);
		GameObject androidButton = Make("AndroidButton", android);
		androidButton.transform.localPosition = new Vector3(50, 10, 0);
		androidButton.AddComponent<AndroidButtonPositionFix>();
		Make("PhysicsVisualHider").AddComponent<PhysicsVisualHider>();

		// A pooled score text (Score3DTextComponent): its time to live is over at once, so it goes back to the pool.
		GameObject score = Make("Score3DText");
		score.transform.position = new Vector3(0, -3000, 0);
		score.AddComponent<TextMesh>();
		score.AddComponent<Rigidbody>().useGravity = false;
		score.AddComponent<Score3DTextComponent>();
	}
}
