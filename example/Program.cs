// The start: does what Unity would. It builds the boot scene, registers the scenes the game loads,
// then reads typed commands from standard input, one a line (see README), and runs frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>An argument plays that scene after the boot, as Unity's editor plays the open scene: only the
	/// scenes that no path of the game loads (11, 12); the catalogue's levels stay behind the menu.</summary>
	public static void Main(string[] args)
	{
		if (args.Length > 0 && args[0] != Scenes.Prototypes.ToString() && args[0] != Scenes.Leftovers.ToString())
		{
			Console.WriteLine("scene " + args[0] + " can't be started by argument: only " + Scenes.Prototypes + " or " + Scenes.Leftovers);
			return;
		}
		Scenes.Start();
		if (args.Length > 0)
		{
			Host.Frame(5);
			Application.LoadLevel(int.Parse(args[0]));
			Host.Frame(2);
		}
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (!Shell.Execute(line, Console.Out)) break;
		}
	}
}

/// <summary>The typed commands: the device, the screen and the clock.</summary>
public static class Shell
{
	/// <summary>Runs one command; false when it asks to quit.</summary>
	public static bool Execute(string line, TextWriter output)
	{
		string[] w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0])
		{
			case "quit":
				return false;
			case "frames":
				Host.Frame(w.Length > 1 ? int.Parse(w[1]) : 1);
				return true;
			case "seconds":
				Host.Frame((int)Math.Ceiling(float.Parse(w[1], CultureInfo.InvariantCulture) / Time.FrameLength));
				return true;
			case "press":
			case "release":
				Press(w[1], w[0] == "press");
				break;
			case "key":
				Press(w[1], true);
				Host.Frame();
				Press(w[1], false);
				break;
			case "axis":
				Input.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture));
				break;
			case "touch":
				Input.TouchDown(int.Parse(w[1]), Point(w[2], w[3]));
				break;
			case "move":
				Input.TouchMove(int.Parse(w[1]), Point(w[2], w[3]));
				break;
			case "lift":
				Input.TouchUp(int.Parse(w[1]));
				break;
			case "click":
				string name = string.Join(" ", w.Skip(1));
				GameObject target = GameObject.Find(name);
				string button = target == null ? GUI.Drawn.FirstOrDefault(d => Flat(d) == "button: " + name) : null;
				if (button != null) GUI.Click(button.Substring("button: ".Length));
				else if (!UICamera.Click(target)) output.WriteLine("nothing to click named " + name);
				break;
			case "look":
				if (w.Length > 1) LookAt(string.Join(" ", w.Skip(1)), output);
				else Look(output);
				return true;
			default:
				output.WriteLine("unknown command: " + w[0] + " (press, release, key, axis, touch, move, lift, click, frames, seconds, look, quit)");
				return true;
		}
		Host.Frame();
		return true;
	}

	/// <summary>An OnGUI text on one line, as it is typed.</summary>
	static string Flat(string text)
	{
		return string.Join(" ", text.Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries));
	}

	static Vector2 Point(string x, string y)
	{
		return new Vector2(float.Parse(x, CultureInfo.InvariantCulture), float.Parse(y, CultureInfo.InvariantCulture));
	}

	static void Press(string what, bool down)
	{
		KeyCode key;
		if (Enum.TryParse(what, out key)) Input.SetKey(key, down);
		else Input.SetButton(what, down);
	}

	/// <summary>What a player would see: the scene, the fade, the shown screens' labels, sprites and buttons.</summary>
	public static void Look(TextWriter output)
	{
		output.WriteLine("scene " + Application.loadedLevel + " " + Application.loadedLevelName + ", time " + Time.timeSinceLevelLoad.ToString("F2", CultureInfo.InvariantCulture) + " s, timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
		GameObject fade = GameObject.Find("iTween Camera Fade");
		if (fade != null) output.WriteLine("camera fade " + fade.GetComponent<iTween>().amount.ToString("F2", CultureInfo.InvariantCulture));
		GameObject player = GameObject.FindWithTag("PLAYER");
		if (player != null) output.WriteLine("player at " + player.transform.position + " facing " + (player.transform.right.x < 0 ? "left" : "right"));
		if (Camera.main != null) output.WriteLine("camera at " + Camera.main.transform.position);
		foreach (AIBehaviour brain in UnityEngine.Object.FindObjectsOfType(typeof(AIBehaviour)))
			output.WriteLine(brain.GetType().Name + " states: " + string.Join(", ", ActiveStates(brain)));
		var buttons = new List<string>();
		foreach (GameObject go in Host.Live().Where(g => g.activeInHierarchy))
		{
			foreach (AudioSource audio in go.GetComponents<AudioSource>())
				if (audio.isPlaying && audio.clip != null)
					output.WriteLine("sound " + go.name + ": " + audio.clip.name + (audio.mute ? ", muted" : audio.volume < 1 ? ", volume " + audio.volume.ToString("F2", CultureInfo.InvariantCulture) : ""));
			ParticleSystem particles = go.GetComponent<ParticleSystem>();
			if (particles != null && particles.isPlaying) output.WriteLine("particles " + go.name);
			UIWidget widget = go.GetComponent<UIWidget>();
			if (widget != null && widget.enabled && widget.alpha < 1) output.WriteLine("alpha " + go.name + ": " + widget.alpha.ToString("F2", CultureInfo.InvariantCulture));
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled) output.WriteLine("label " + go.name + ": " + label.text.Replace("\n", " / "));
			UITexture texture = go.GetComponent<UITexture>();
			if (texture != null && texture.enabled && (texture.material != null || texture.mainTexture != null))
				output.WriteLine("texture " + go.name + ": " + (texture.mainTexture != null ? texture.mainTexture.name : texture.material.name));
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite is UIFilledSprite filled) output.WriteLine("sprite " + go.name + ": filled " + filled.fillAmount.ToString("F2", CultureInfo.InvariantCulture));
			else if (sprite != null && sprite.enabled) output.WriteLine("sprite " + go.name + ": " + sprite.spriteName);
			if (go.collider != null && UICamera.Reaches(go) && go.GetComponents<MonoBehaviour>().Any(m => Host.HasMessage(m, "OnClick"))) buttons.Add(go.name);
		}
		if (buttons.Count > 0) output.WriteLine("buttons: " + string.Join(", ", buttons));
		foreach (string drawn in GUI.Drawn) output.WriteLine("gui " + Flat(drawn));
		MenuButtonHandler handler = (MenuButtonHandler)UnityEngine.Object.FindObjectOfType(typeof(MenuButtonHandler));
		if (handler != null && handler.Selected != null) output.WriteLine("selected: " + handler.Selected.name);
	}

	/// <summary>One object (the active one of that name first): its position, whether it is active, its brain's states.</summary>
	static void LookAt(string name, TextWriter output)
	{
		GameObject go = Host.Live().Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
		if (go == null) { output.WriteLine("nothing named " + name); return; }
		output.WriteLine(name + " at " + go.transform.position + (go.activeInHierarchy ? ", active" : ", inactive"));
		foreach (AIBehaviour brain in go.GetComponents<AIBehaviour>())
			output.WriteLine(brain.GetType().Name + " states: " + string.Join(", ", ActiveStates(brain)));
	}

	/// <summary>The brain's active states, read from its state machine.</summary>
	public static IEnumerable<string> ActiveStates(AIBehaviour brain)
	{
		var machine = (Beldatia.AI.StateMachine)typeof(AIBehaviour).GetField("m_stateMachine", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(brain);
		if (machine == null) return new string[0];
		var active = (List<Beldatia.AI.State>)typeof(Beldatia.AI.StateMachine).GetField("m_active_states_hierarchy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(machine);
		return active.Select(s => s.Name ?? s.GetType().Name);
	}
}
