using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scene 11: the test and prototype scripts that no level holds (JOBS.md P19 and the files no job reaches).</summary>
public class PrototypeTests : GameTest
{
	void Prototypes()
	{
		Start();
		Application.LoadLevel(Scenes.Prototypes);
		Host.Frame(2);
	}

	static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	[Fact]
	public void OldPlayerWalksJumpsAndDashesOnItsOwn()
	{
		Prototypes();
		var player = Find<MainPlayer_old>("OldPlayer");
		Transform t = player.transform;
		float x = t.position.x, y = t.position.y;
		Assert.Equal(MainPlayer_old.playerBrainTemplate.stand, player.brain);   // CheckSphere finds the floor

		Type("press Slash", "frames 20");                                       // Slash: right
		Assert.Equal(MainPlayer_old.playerBrainTemplate.move_right, player.brain);
		Assert.True(t.position.x > x + 1);
		Assert.Equal(y, t.position.y, 1);
		Type("release Slash", "frames 30");
		x = t.position.x;
		Type("press Z", "frames 20", "release Z", "frames 30");                 // Z: left
		Assert.True(t.position.x < x - 1);
		Assert.Equal(MainPlayer_old.playerBrainTemplate.stand, player.brain);

		Type("press Z", "press Slash", "frames 5");                             // both: jump
		Assert.True(t.position.y > y + 0.2f);
		Assert.Contains(player.brain, new[] { MainPlayer_old.playerBrainTemplate.jump_goingUp, MainPlayer_old.playerBrainTemplate.jump_goingDown });
		Type("release Z", "release Slash", "frames 60");
		Assert.Equal(MainPlayer_old.playerBrainTemplate.stand, player.brain);   // landed: the sphere reaches 0.54 below its feet
		Assert.InRange(t.position.y, y - 0.1f, y + 0.6f);

		x = t.position.x;
		Type("key Slash", "key Slash");                                          // double tap: dash
		Assert.Equal(MainPlayer_old.playerBrainTemplate.dash_right, player.brain);
		Type("frames 30");
		Assert.True(t.position.x > x + 3);
	}

	[Fact]
	public void OldPlayerJumpsTwice()
	{
		Prototypes();
		var player = Find<MainPlayer_old>("OldPlayer");
		Type("press Slash", "frames 20", "press Z", "frames 24");                // right, then Z too: jump, up then down
		Assert.Equal(MainPlayer_old.playerBrainTemplate.jump_goingDown, player.brain);
		float y = player.transform.position.y;
		Type("release Z", "press Z", "frames 3");                                // Z again while falling: the second jump
		Assert.Equal(MainPlayer_old.playerBrainTemplate.doubleJump_goingUp, player.brain);
		Type("frames 5");
		Assert.True(player.transform.position.y > y);
		player.transform.position += new Vector3(0, 10, 0);                      // from higher up: a long fall
		Type("release Z", "release Slash");
		for (int i = 0; i < 120 && player.brain != MainPlayer_old.playerBrainTemplate.stand; i++)
		{
			float x = player.transform.position.x;
			Type("frames 1");
			Assert.True(player.transform.position.x >= x - 0.001f);             // no drift back while falling
		}
	}

	[Fact]
	public void RunnerPassesTheTriggersAndCompletesTheLevel()
	{
		Prototypes();
		Transform next = GameObject.Find("NextPlatform").transform, platform = GameObject.Find("ButtonPlatform").transform;
		Type("axis Horizontal 1", "frames 180");                                 // SimpleMove: 5 units a second at full axis
		Assert.Contains("Enter", Host.Log);                                      // MovingPlatformTriggerComponent
		Assert.Contains("Exit", Host.Log);
		Assert.Equal(new Vector3(314, -0.5f, 0), next.position);                 // NextPlatformTrigger brings its platform
		Assert.Equal(new Vector3(0, 0, -15), GameObject.Find("NextPlatformTrigger").transform.position);
		Type("frames 60");
		Assert.Equal(new Vector3(324, -0.5f, 0), platform.position);            // ButtonTrigger: in, the platform comes
		Type("frames 15", "axis Horizontal -1", "frames 15", "axis Horizontal 0", "seconds 1.1");
		Assert.Equal(new Vector3(324, -0.5f, 0), platform.position);            // out and back in at once: it stays
		Type("axis Horizontal 1");
		Type("frames 60", "seconds 1.1");
		Assert.Equal(new Vector3(0, 0, -300), platform.position);               // out, it goes away after TimeToWait
		Type("frames 40");
		Assert.True(GameObject.Find("LevelCompleteTrigger").GetComponent<Script_PointScreen>().enabled);
		Type("axis Horizontal 0");
		Assert.Contains("label: Level Completed!!!", GUI.Drawn);                // Script_PointScreen
		Assert.Contains(GUI.Drawn, d => d.StartsWith("label: Time:  0:"));
		Assert.Contains("label: Great!!!", GUI.Drawn);
		Assert.DoesNotContain("button: Retry", GUI.Drawn);
		Type("seconds 3.1");
		Assert.Contains("button: Retry", GUI.Drawn);
		GUI.Click("Retry");
		Type("frames 3");
		Assert.Contains(Host.Log, l => l.Contains("Ixveto - Level 02 - Sigma Test Scene"));
		Assert.Equal(Scenes.Prototypes, Application.loadedLevel);                // not in the build settings: it stays
	}

	[Fact]
	public void CrateFallsThroughTheGateOntoItsFloor()
	{
		Prototypes();
		Type("seconds 2");
		Assert.Contains("Enter Trigger", Host.Log);                              // MyTriggerScript
		Assert.Contains("Enter Collision", Host.Log);
		Assert.Contains("Enter Collision for BOX", Host.Log);                    // BoxPhysicsTest
		Assert.InRange(GameObject.Find("Crate").transform.position.y, 0, 1.5f);
	}

	[Fact]
	public void OldWeaponSpheresFindTheEnemyOnTheirSide()
	{
		Prototypes();
		var fighter = GameObject.Find("OldFighter");
		var combat = fighter.GetComponent<MainPlayerCombatComponent>();
		Assert.True(combat.CheckSphereForAttack());
		combat.SetCurrentWeaponSphereDirection(0);                               // facing left: nothing there
		Assert.False(combat.CheckSphereForAttack());
		var beta = fighter.GetComponent<MainPlayerCombatComponent_Beta>();
		var gama = fighter.GetComponent<MainPlayerCombatComponent_Gama>();
		Assert.True(beta.CheckSphereForAttack() && gama.CheckSphereForAttack());
		beta.SetCurrentWeaponSphereDirection(0); gama.SetCurrentWeaponSphereDirection(0);
		Assert.False(beta.CheckSphereForAttack() || gama.CheckSphereForAttack());
		Assert.Equal(10, combat.Get_CurrentWeapon_Damage());
	}

	[Fact]
	public void TouchSensorsReadASwipe()
	{
		Prototypes();
		var sensor = Find<MainplayerTouchScreenSensorComponent>("TouchSensors");
		var navigation = Find<MainplayerTouchScreenNavigationSensorComponent>("TouchSensors");
		Type("touch 0 640 360");
		Assert.Equal(MainplayerTouchScreenSensorComponent.touchSensorStateTemplate.center, sensor.m_touchSensorState);
		Assert.Equal(MainplayerTouchScreenNavigationSensorComponent.touchScreenNavigationSensorStateTemplate.center, navigation.touchScreenNavigationSensorState);
		Assert.NotNull(TouchScreenService.main.GetEnabledTouchObject());
		Type("move 0 700 362", "move 0 800 365", "move 0 900 370");
		Assert.Equal(MainplayerTouchScreenSensorComponent.touchSensorStateTemplate.right, sensor.m_touchSensorState);
		Assert.Equal(MainplayerTouchScreenNavigationSensorComponent.touchScreenNavigationSensorStateTemplate.right, navigation.touchScreenNavigationSensorState);
		Assert.Equal(new Vector2(900, 370), Services.screenPointsService.GetLatestScreenPoint().m_positionOnScreen);
		Assert.Equal(new Vector2(900, 370), TouchScreenPointsService.main.GetLatestTouchScreenPoint().m_positionOnScreen);
		Type("lift 0", "frames 2");
		Assert.Equal(MainplayerTouchScreenSensorComponent.touchSensorStateTemplate.clear, sensor.m_touchSensorState);
		Assert.Equal(MainplayerTouchScreenNavigationSensorComponent.touchScreenNavigationSensorStateTemplate.clear, navigation.touchScreenNavigationSensorState);
		Assert.Null(TouchScreenService.main.GetEnabledTouchObject());

		var swipe = Find<MainPlayerSwipeComponent>("TouchSensors");                // MainPlayerSwipeComponent, by the mouse:
		System.Action<float, float, bool> mouse = (x, y, down) => { Input.mousePosition = new Vector3(x, y, 0); Input.SetMouseButton(0, down); Type("frames 1"); };
		mouse(640, 360, true); mouse(700, 360, true); mouse(800, 360, true);     // straight right...
		Assert.Equal(MainPlayerSwipeComponent.touchNavigationStateTemplate.right, swipe.touchNavigationState);
		mouse(900, 360, false);
		Assert.Equal(MainPlayerSwipeComponent.swipeSensorStateTemplate.right, swipe.swipeSensorState);
		mouse(640, 200, true); mouse(640, 300, true); mouse(640, 400, false);    // ...then straight up
		Assert.Equal(MainPlayerSwipeComponent.swipeSensorStateTemplate.up, swipe.swipeSensorState);
	}

	[Fact]
	public void TheShurikenCornerIsTheGuiButton()
	{
		Prototypes();
		var gui = Find<MainplayerTouchScreenGUITouchSensorComponent>("TouchSensors");
		var navigation = Find<MainplayerTouchScreenNavigationSensorComponent>("TouchSensors");
		var button = Find<UISprite>("ShurikenButton");
		Type("touch 1 100 100");                                                 // the lower-left corner
		Assert.True(gui.GetDoesGUITouchSensed());
		Assert.Equal("Shuriken_Button_Pressed", button.spriteName);             // MainPlayerSwipeComponent -> GameScreenGUIComponent
		Assert.Equal(MainplayerTouchScreenNavigationSensorComponent.touchScreenNavigationSensorStateTemplate.clear, navigation.touchScreenNavigationSensorState);
		Type("lift 1", "frames 2");
		Assert.False(gui.GetDoesGUITouchSensed());
		Assert.Equal("Shuriken_Button", button.spriteName);
	}

	[Fact]
	public void HackTextLevelListLoadsTheChosenLevel()
	{
		Prototypes();
		Assert.Contains("button: Level 01:\nMainMenu", GUI.Drawn);
		Assert.Equal(10, GUI.Drawn.Count(d => d.StartsWith("button: Level ")));
		GUI.Click("Level 02:\n");                                               // an empty slot: nothing
		Type("frames 2");
		Assert.Equal(Scenes.Prototypes, Application.loadedLevel);
		GUI.Click("Level 01:\nMainMenu");
		Type("frames 3");
		Assert.Equal(Scenes.MainMenu, Application.loadedLevel);
	}

	[Fact]
	public void StartTweaksAndThePooledScoreText()
	{
		Prototypes();
		Assert.Equal(new Vector3(0.4477996f, 13.73934f, 0f), GameObject.Find("DumpsterCube").transform.position);   // Dumpster
		Assert.Contains("2000", Host.Log);                                       // RenderQueueTest
		Assert.Contains("4000", Host.Log);
		Assert.Equal(4000, GameObject.Find("Overlay").renderer.material.renderQueue);
		Assert.Equal(new Vector3(0, 10, 0), GameObject.Find("AndroidButton").transform.localPosition);
		Assert.False(GameObject.Find("OldPlayerFloor").GetComponent<MeshRenderer>().enabled);   // PhysicsVisualHider
		Assert.Null(GameObject.Find("Score3DText"));                             // pooled: inactive
	}
}
