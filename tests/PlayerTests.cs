using System;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	public PlayerTests() { Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", "SHIELD"); }

	[Fact]
	public void RunsRightByTheGamepadAndStops()
	{
		Level(0, 0);
		Type("press JOYSTICK_01_Right", "frames 30");
		Assert.Contains("Run", States<PlayerActionsBrain>());
		Type("release JOYSTICK_01_Right", "frames 30");
		Assert.Contains("Stand", States<PlayerActionsBrain>());
		Assert.InRange(PlayerActionsBrain.main_.transform.position.x, 3f, 6f);
	}
}
