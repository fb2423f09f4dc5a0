using System;
using UnityEngine;
using Xunit;

/// <summary>Scene 12: the scripts with a job that no other scene holds (example/Leftovers.cs).</summary>
public class LeftoverTests : GameTest
{
	public LeftoverTests() { Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", "SHIELD"); }

	void Leftovers()
	{
		Start();
		Application.LoadLevel(Scenes.Leftovers);
		Host.Frame(2);
	}

	static Transform Player { get { return PlayerActionsBrain.main_.transform; } }

	[Fact]
	public void EventManagerComponentHandsItsModelsClipEventsToTheBrain()
	{
		Leftovers();
		Type("frames 30");
		var enemy = (Brain_BaseEnemy)UnityEngine.Object.FindObjectOfType(typeof(Brain_BaseEnemy));
		var machine = (Beldatia.AI.StateMachine)typeof(AIBehaviour).GetField("m_stateMachine", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(enemy);
		Animation model = enemy.transform.Find("enemy_02").animation;
		model["act_on_edge1_copy"].layer = 1;
		model.Play("act_on_edge1_copy");
		bool heard = false;
		for (int i = 0; i < 70 && !heard; i++) { Host.Frame(1); heard = machine.IsEventFired("ACT_ON_EDGE1_ANIMATION_END"); }
		Assert.True(heard);
	}
	static GameObject Find(string name) { return GameObject.Find(name); }

	/// <summary>Runs frames until the condition holds, at most the given number.</summary>
	bool Until(Func<bool> condition, int frames = 600)
	{
		for (int i = 0; i < frames; i++)
		{
			if (condition()) return true;
			Type("frames 1");
		}
		return condition();
	}

	[Fact]
	public void TheLevelStartPutsThePlayerOnTheGroundAndTheListenersFollow()
	{
		Leftovers();
		Assert.Equal(8, Player.position.x, 2);                                    // MainPlayerLevelStartSpawnManager: the
		Assert.InRange(Player.position.y, 0.85f, 1f);                             // spawn point, on the ground, z 0
		Assert.Equal(new Vector3(8, 0.99f, 0), Find("SpawnPoint").transform.position);
		Type("frames 30");
		Transform listener = Find("AudioListener").transform, follower = Find("AudioListenerFollower").transform;
		Transform camera = Camera.main.transform;
		Assert.Equal(Player.position.x, listener.position.x, 2);                  // AudioListenerComponent: at the player,
		Assert.Equal(Player.position.y, listener.position.y, 2);
		Assert.Equal(-2, listener.position.z, 2);                                 // its z the camera's + 10, at most -2
		Assert.Equal(camera.position.x, follower.position.x, 2);                  // AudioListenerPlayerFollowerScript: the camera's
		Assert.Equal(camera.position.y + 0.9f, follower.position.y, 2);           // x and y (+0.9), its own z
		Assert.Equal(-5, follower.position.z, 2);
	}

	[Fact]
	public void RunningRightPushesTheDebrisAwayAndTheSwitchStartsTheGround()
	{
		Leftovers();
		Transform debris = Find("Debris").transform, ground = Find("MovingGround").transform;
		Type("press JOYSTICK_01_Right");
		Assert.True(Until(() => debris.position.x > 12.1f));                      // NoGravityDestructible: the body's touch
		Assert.True(debris.GetComponent<Rigidbody>().velocity.x > 0);             // throws it away from the player,
		Assert.True(Player.position.x < debris.position.x + 1);
		float x = debris.position.x;
		Type("frames 20");
		Assert.True(debris.position.x > x + 0.3f);                                  // and it floats on, no gravity
		Assert.True(debris.position.y > 0.9f);

		Assert.Equal(4, ground.position.y, 2);
		Assert.True(Find("Switch").GetComponent<Collider>().enabled);
		Assert.True(Until(() => Player.position.x > 17));                        // past the switch: the ground moves up,
		Type("frames 30");
		Assert.True(ground.position.y > 4.5f);
		Assert.False(Find("Switch").GetComponent<Collider>().enabled);           // the switch is off, the script done
		Assert.False(Find("SwitchScript").GetComponent<Chapter03Level09SwitchMovingGroundScript>().enabled);
		Assert.True(Until(() => ground.position.y > 6.99f, 120));               // up to the top of its move

		Assert.True(Until(() => Player.position.x > 24));                        // a gamepad: no swipe hint
		Assert.Null(Find("Finger"));
	}

	[Fact]
	public void WithGesturesTheSwipeHintShowsBetweenItsTriggers()
	{
		Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", null);
		Start();
		Type("click PlayButton", "frames 40", "click GesturesButton");
		Application.LoadLevel(Scenes.Leftovers);
		Host.Frame(2);
		Assert.Null(Find("Finger"));
		Type("touch 1 1000 300");
		Assert.True(Until(() => Player.position.x > 23));                         // StartTutorialAnimationTriggerScript
		Assert.NotNull(Find("Finger"));
		Assert.Contains("sprite Finger: Tutorial_Swipe", Type("look"));
		Assert.True(Until(() => Player.position.x > 27));                         // EndTutorialAnimationTriggerScript
		Type("lift 1");
		Assert.Null(Find("SwipeHint"));
		Assert.False(Find("TutorialAnimation").GetComponent<TutorialAnimation>().enabled);
	}

	[Fact]
	public void TheMenuKatanaSlidesInAlongItsSlopeAndThePlayButtonTurns()
	{
		Leftovers();
		Transform katana = Find("Katana").transform, play = Find("PlayButtonShuriken").transform;
		Type("seconds 0.4");
		Assert.Equal(245, katana.localPosition.x, 2);                              // waits timeToStart
		Type("seconds 0.35");
		Assert.InRange(katana.localPosition.x, 150, 244);                         // slides left at splashSpeed,
		Assert.Equal(40 - 0.25f * (245 - katana.localPosition.x), katana.localPosition.y, 2);   // down its slope
		Type("seconds 1");
		Assert.InRange(katana.localPosition.x, 96, 100);                          // and stops past x 100
		Assert.Equal(40 - 0.25f * (245 - katana.localPosition.x), katana.localPosition.y, 2);
		Assert.InRange(play.eulerAngles.z, 150, 200);                             // 90 degrees a second, about z
	}

	[Fact]
	public void TheZoneParentsTheCrateWhileInsideAndThePuffGoes()
	{
		Leftovers();
		Transform crate = Find("Crate").transform, zone = Find("ParentSetZone").transform;
		Assert.Null(crate.parent);
		Assert.True(Until(() => crate.parent == zone, 120));                     // ParentSetComponent: enters, a child
		Assert.InRange(crate.position.y, 3f, 5f);
		Assert.True(Until(() => crate.parent == null, 120));                     // falls out, a root again
		Assert.True(crate.position.y < 3.6f);
		Type("frames 60");
		Assert.Equal(0.25f, crate.position.y, 1);                                // on its floor

		Assert.Null(Find("SmokePuff"));                                          // SelfDestruction after its second
	}
}
