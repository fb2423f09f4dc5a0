using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program the way the example does, on a save file of the test's own.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefsFile);
		Host.Output = null;
	}

	/// <summary>Starts the program (again, on the same save) and runs the frames that boot it.</summary>
	protected void Start(int frames = 5)
	{
		Scenes.Start();
		Host.Frame(frames);
	}

	/// <summary>Runs typed commands, one a line; returns what they printed.</summary>
	protected string Type(params string[] lines)
	{
		var output = new StringWriter();
		foreach (string line in lines) Shell.Execute(line, output);
		return output.ToString();
	}

	protected static string[] States<T>() where T : AIBehaviour
	{
		return Shell.ActiveStates((T)UnityEngine.Object.FindObjectOfType(typeof(T))).ToArray();
	}

	public void Dispose()
	{
		Assert.Empty(Host.Exceptions);
		File.Delete(prefsFile);
	}
}
