using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The player by the gamepad (a SHIELD reads the Input Manager buttons), in Level1_1.</summary>
public class PlayerTests : GameTest
{
	public PlayerTests() { Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", "SHIELD"); }

	static Vector3 Position { get { return PlayerActionsBrain.main_.transform.position; } }

	static void Place(float x, float y)
	{
		PlayerActionsBrain.main_.transform.position = new Vector3(x, y + 0.9f, 0);
		Host.Frame(20);
	}

	[Fact]
	public void RunsRightByTheGamepadAndStops()
	{
		Level(0, 0);
		Type("press JOYSTICK_01_Right", "frames 30");
		Assert.Contains("Run", States<PlayerActionsBrain>());
		Type("release JOYSTICK_01_Right", "frames 30");
		Assert.Contains("Stand", States<PlayerActionsBrain>());
		Assert.InRange(Position.x, 3f, 6f);
	}

	[Fact]
	public void JumpsTwiceInTheAirAndLands()
	{
		Level(0, 0);
		Type("key JOYSTICK_01_Jump", "frames 8");
		Assert.Contains("FirstJumpGoingUp", States<PlayerActionsBrain>());
		float firstHeight = Position.y;
		Type("key JOYSTICK_01_Jump", "frames 10");
		Assert.Contains("SecondJumpGoingUp", States<PlayerActionsBrain>());
		Assert.True(Position.y > firstHeight + 1f);
		Type("frames 90");
		Assert.Contains("StandParent", States<PlayerActionsBrain>());
		Assert.InRange(Position.y, 0.89f, 1.2f);
	}

	[Fact]
	public void SteersInTheAirAndFallsOffALedge()
	{
		Level(0, 0);
		Type("key JOYSTICK_01_Jump", "frames 5", "press JOYSTICK_01_Right", "frames 20", "release JOYSTICK_01_Right");
		Assert.True(Position.x > 1f);
		Type("frames 60");
		Place(-25.8f, 4);
		Type("press JOYSTICK_01_Left", "frames 20");
		Assert.Contains("Fall", States<PlayerActionsBrain>());
		Type("release JOYSTICK_01_Left", "frames 60");
		Assert.Contains("StandParent", States<PlayerActionsBrain>());
		Assert.InRange(Position.y, 0.89f, 1.2f);
	}

	[Fact]
	public void DashesInTheAirThenDivesToTheGround()
	{
		Level(0, 0);
		Type("key JOYSTICK_01_Jump", "frames 10", "key JOYSTICK_01_AirDash", "frames 3");
		Assert.Contains("AirDash", States<PlayerActionsBrain>());
		Type("frames 10");
		Assert.True(Position.x > 2f);

		Type("frames 60", "key JOYSTICK_01_Jump", "frames 15", "press JOYSTICK_01_Down", "key JOYSTICK_01_Attack", "release JOYSTICK_01_Down");
		Assert.Contains("DiveParent", States<PlayerActionsBrain>());
		Type("frames 30");
		Assert.Contains(States<PlayerActionsBrain>(), s => s.StartsWith("DiveNormalAttack"));
		Assert.InRange(Position.y, 0.89f, 1.2f);
	}

	[Fact]
	public void SlidesDownAWallAndJumpsOffIt()
	{
		Level(0, 0);
		Place(12, 0);
		GameObject backing = new GameObject("Backing");                         // a thicker wall behind it, touching its face
		backing.tag = "WALL";
		backing.transform.position = new Vector3(15, 5, 0);
		backing.transform.localScale = new Vector3(3.4f, 10, 4);
		backing.AddComponent<BoxCollider>();
		Type("press JOYSTICK_01_Right", "frames 5", "release JOYSTICK_01_Right", "key JOYSTICK_01_Jump", "frames 25");
		Assert.Contains("WallSlide", States<PlayerActionsBrain>());
		Assert.Equal(12.95f, Position.x, 2);                                     // held at the nearer wall's face
		Type("key JOYSTICK_01_Jump", "frames 8");
		Assert.Contains("WallJumpGoingUp", States<PlayerActionsBrain>());
		Assert.True(PlayerActionsBrain.main_.Get_direction() == CommonTypes.DirectionEnum.LEFT);
		Assert.True(Position.x < 12.5f);
	}

	[Fact]
	public void RunsUpAWallAfterAnAirDash()
	{
		Level(0, 0);
		Place(9, 0);
		Type("press JOYSTICK_01_Right", "frames 5", "key JOYSTICK_01_Jump", "frames 5", "key JOYSTICK_01_AirDash", "frames 20");
		Assert.Contains("WallRun", States<PlayerActionsBrain>());
		Type("frames 20");
		Assert.True(Position.y > 4.5f);
	}

	[Fact]
	public void HangsOnAWallEdgeAndClimbsOnTop()
	{
		Level(0, 0);
		Place(-15, 0);
		Type("press JOYSTICK_01_Left", "frames 5", "key JOYSTICK_01_Jump", "frames 20", "release JOYSTICK_01_Left", "frames 20");
		Assert.Contains("WallEdgeHangControlsEnabled", States<PlayerActionsBrain>());
		Type("key JOYSTICK_01_Jump", "frames 60");
		Assert.Contains("Stand", States<PlayerActionsBrain>());
		Assert.InRange(Position.y, 4.85f, 5.1f);
		Assert.True(Position.x < -17f);
	}

	[Fact]
	public void TheJumpPadThrowsThePlayerUpward()
	{
		Level(0, 0);
		Type("press JOYSTICK_01_Left", "frames 50", "release JOYSTICK_01_Left", "frames 15");
		Assert.Contains("JumpPadAction", States<PlayerActionsBrain>());
		Assert.True(Position.y > 3f);
	}

	[Fact]
	public void TheLiftCarriesThePlayerStandingOnIt()
	{
		Level(0, 0);
		Place(-32, 0.5f);
		Assert.Equal("Lift", PlayerActionsBrain.main_.transform.parent.parent.name);
		Type("seconds 1.5");
		Assert.True(Position.y > 2.5f);
	}

	/// <summary>P16: under the ledge, the scripted fights lock the combat and wait for the attack: a stealth kill
	/// from behind, then a fight that stops time until the player strikes.</summary>
	[Fact]
	public void TheScriptedFightsWaitForTheAttack()
	{
		Level(0, 0);
		Place(-29, 0);
		Type("press JOYSTICK_01_Right", "frames 40", "release JOYSTICK_01_Right", "frames 10");
		Assert.Contains("TutorialStealthFinishStand", States<PlayerActionsBrain>());
		Type("key JOYSTICK_01_Attack", "frames 10");
		Assert.Contains("CombatStandNearStealthAttack02", States<PlayerActionsBrain>());
		Type("frames 90", "press JOYSTICK_01_Right", "frames 30", "release JOYSTICK_01_Right", "seconds 2");
		Assert.Contains("TutorialCombat1WC", States<PlayerActionsBrain>());
		Assert.Equal(0, Time.timeScale);
		Type("key JOYSTICK_01_Attack", "frames 40");
		Assert.Equal(1, Time.timeScale);
		Assert.False(PlayerActionsBrain.main_.tutorial_enabled_);
		Assert.True(PlayerActionsBrain.main_.GetComponent<TimeController>().enabled);   // on again, as before the pause
		Assert.True(PlayerActionsBrain.main_.GetComponent<DebugTimeController>().enabled);
	}

	[Fact]
	public void AttacksInACombo()
	{
		Level(0, 0);
		Type("key JOYSTICK_01_Attack", "frames 3");
		Assert.Contains("CombatStandNearNormalAttack01", States<PlayerActionsBrain>());
		Type("frames 60", "key JOYSTICK_01_Attack", "frames 3");
		Assert.Contains("CombatStandNearNormalAttack02", States<PlayerActionsBrain>());
		Type("frames 90");
		Assert.Contains("Stand", States<PlayerActionsBrain>());
	}

	[Fact]
	public void TheDebugKeysChangeTheTimeScale()
	{
		Level(0, 0);
		Type("key LeftBracket", "key LeftBracket");
		Assert.Equal(0.6f, Time.timeScale, 3);
		Type("key RightBracket");
		Assert.Equal(0.8f, Time.timeScale, 3);
	}
}

/// <summary>The player by touch: gestures, then the virtual gamepad (a phone, the saved choice).</summary>
public class PlayerTouchTests : GameTest
{
	static string[] States() { return States<PlayerActionsBrain>(); }

	[Fact]
	public void HoldRunsTapAttacksSwipesJumpAndDive()
	{
		Start();
		Type("click PlayButton", "frames 40", "click GesturesButton");
		Load(0, 0);
		Type("touch 1 1000 300", "frames 20");
		Assert.Contains("Run", States());
		Type("lift 1", "frames 20", "touch 1 1000 300", "lift 1", "frames 2");
		Assert.Contains("CombatStandNearNormalAttack01", States());
		Type("frames 60", "touch 1 600 300", "move 1 610 500", "lift 1", "frames 5");
		Assert.Contains("FirstJumpGoingUp", States());
		Type("touch 1 800 300", "move 1 810 100", "lift 1");
		Assert.Contains("DiveParent", States());
	}

	[Fact]
	public void TheVirtualGamepadsZonesRunJumpAndAttack()
	{
		Level(0, 0);
		Assert.Contains("VirtualGamepadState", States<PlayerControlEventsBrain>());
		Type("touch 1 250 200", "frames 20");
		Assert.Contains("Run", States());
		Type("lift 1", "frames 30", "touch 1 1200 200", "frames 3");
		Assert.Contains("FirstJumpGoingUp", States());
		Type("lift 1", "frames 60", "touch 1 1000 200", "lift 1");
		Assert.Contains("CombatStandNearNormalAttack01", States());
	}
}

public class PlayerHitTests : GameTest
{
	public PlayerHitTests() { Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", "SHIELD"); }

	[Fact]
	public void SpikesSendThePlayerBackToTheCheckpoint()
	{
		Level(0, 0);
		PlayerActionsBrain.main_.transform.parent.position = new Vector3(-22, 4.9f, 0);
		Type("frames 10", "press JOYSTICK_01_Left", "frames 20");
		Assert.Contains("Respawn", States<PlayerActionsBrain>());
		Type("release JOYSTICK_01_Left", "frames 100");
		Assert.Contains("Stand", States<PlayerActionsBrain>());
		Assert.True(Vector3.Distance(new Vector3(0, 0.9f, 0), PlayerActionsBrain.main_.transform.position) < 0.05f);
	}

	[Fact]
	public void AShotInTheAirDuringABlowStillSendsHimBack()
	{
		Level(0, 0);
		Type("frames 10");
		ExtrinsicEventsManager events = PlayerActionsBrain.main_.GetComponent<ExtrinsicEventsManager>();
		PlayerActionsBrain.main_.GetComponent<HitComponent>().SetEnemydamageComponent(PlayerActionsBrain.main_.GetComponent<DamageComponent>());
		events.PushEvent("HIT_C_1");                                              // an enemy's blow
		Assert.Contains(States<PlayerActionsBrain>(), s => s == "HitLeft" || s == "HitRight");
		PlayerActionsBrain.main_.transform.parent.position += new Vector3(0, 6, 0);   // off the ground
		Type("frames 15");
		events.PushEvent("HIT_THEN_RESPAWN_RANDOM_DIRECTION");                    // a bullet
		Assert.Contains("HitOnAirThenRespawn", States<PlayerActionsBrain>());
	}
}

public class TutorialTests : GameTest
{
	public TutorialTests() { Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", "SHIELD"); }

	[Fact]
	public void TheLockTriggerLocksMovesAndTheJumpTutorialUnlocksTheJump()
	{
		Level(0, 0);
		PlayerActionsBrain.main_.transform.parent.position = new Vector3(-18, 4.9f, 0);
		string shown = Type("frames 10", "press JOYSTICK_01_Left", "frames 12", "release JOYSTICK_01_Left", "frames 5", "look");
		Assert.Contains("label TutorialName: Jump", shown);
		Assert.Contains("label TutorialText: Press \"A\" button to jump", shown);
		Type("key JOYSTICK_01_Attack", "frames 3");
		Assert.DoesNotContain("CombatParent", States<PlayerActionsBrain>());
		Type("key JOYSTICK_01_Jump", "frames 5");
		Assert.Contains("FirstJumpGoingUp", States<PlayerActionsBrain>());

		Type("frames 60", "press JOYSTICK_01_Left", "frames 12", "release JOYSTICK_01_Left", "frames 5");
		Assert.Equal(new[] { "Done" }, States<TutorialTest>());
		Assert.DoesNotContain("label TutorialName", Type("look"));
	}

	[Fact]
	public void TheTutorialSpeaksTheGamesLanguage()
	{
		Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", "French");
		Level(0, 0);
		PlayerActionsBrain.main_.transform.parent.position = new Vector3(-18, 4.9f, 0);
		string shown = Type("frames 10", "press JOYSTICK_01_Left", "frames 12", "release JOYSTICK_01_Left", "look");
		Assert.Contains("label TutorialName: Sauter", shown);
	}
}

public class TutorialInputTests : GameTest
{
	[Fact]
	public void TheTutorialInputBrainDrivesThePlayerByTouch()
	{
		Level(1, 1);
		Assert.Contains("TouchScreenParallelsParent", States<PlayerControlEventsBrainTutorial>());
		Type("touch 1 1000 300", "frames 20");
		Assert.Contains("Run", States<PlayerActionsBrain>());
		Type("lift 1", "frames 30", "touch 1 600 300", "move 1 610 500", "lift 1", "frames 5");
		Assert.Contains("FirstJumpGoingUp", States<PlayerActionsBrain>());
	}
}

public class PlayerEdgeTests : GameTest
{
	public PlayerEdgeTests() { Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", "SHIELD"); }

	[Fact]
	public void DownLetsGoOfTheEdge()
	{
		Level(0, 0);
		PlayerActionsBrain.main_.transform.parent.position = new Vector3(-15, 0.9f, 0);
		Type("frames 20", "press JOYSTICK_01_Left", "frames 5", "key JOYSTICK_01_Jump", "frames 20", "release JOYSTICK_01_Left", "frames 20");
		Assert.Contains("WallEdgeHangControlsEnabled", States<PlayerActionsBrain>());
		Type("key JOYSTICK_01_Down", "frames 5");
		Assert.Contains("WallSlide", States<PlayerActionsBrain>());
	}

	[Fact]
	public void TheHudTimerCountsTheLevelsTime()
	{
		Level(0, 0);
		Type("seconds 2");
		Assert.Contains("label Timer: 00:02:", Type("look"));
	}
}
