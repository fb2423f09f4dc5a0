using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program the way the example does, on a save file of the test's own.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

	// The game's static fields as a new process has them (each test is a new start of the program).
	static readonly Dictionary<FieldInfo, object> statics = typeof(PauseMenuController).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.ToDictionary(f => f, f => Copy(f.GetValue(null)));

	static object Copy(object value) { return value is Array a ? a.Clone() : value; }

	protected GameTest()
	{
		foreach (var s in statics) s.Key.SetValue(null, Copy(s.Value));
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefsFile);
		Host.Reset();
		Host.Output = null;
	}

	/// <summary>Starts the program (again, on the same save) and runs the frames that boot it.</summary>
	protected void Start(int frames = 5)
	{
		Scenes.Start();
		Host.Frame(frames);
	}

	/// <summary>Starts the program and loads a level of the catalogue the way the level buttons do
	/// (PauseMenuController.CurrentLevel), then runs the frames that load it.</summary>
	protected void Level(int world, int level, int frames = 20)
	{
		Start();
		Load(world, level, frames);
	}

	protected void Load(int world, int level, int frames = 20)
	{
		var gc = GameObject.FindWithTag("GAMECONTROLLER");
		gc.GetComponent<PauseMenuController>().CurrentLevel = gc.GetComponent<GameLevelManager>().Worlds[world].levels[level];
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
		Environment.SetEnvironmentVariable("UNITY_DEVICE_MODEL", null);
		Environment.SetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE", null);
		Assert.Empty(Host.Exceptions);
		File.Delete(prefsFile);
	}
}
