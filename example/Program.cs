/*
 * Drives the game from a console: Start sets a 960x640 screen, registers the two scene builders
 * and loads scene 0, then Main hands each typed line to Run until input ends or a line reads quit.
 * Do reads a command from its first word and its word count. It presses the mouse or a key, sends
 * a message, waits, resizes or describes an object. Input commands advance one frame of
 * FrameSeconds, wait advances many, and show advances none. Status then reports the scene, visible
 * texts, SpaceRock-tagged objects and the clips in EngineHost.Heard, and it clears that list so
 * each clip start is reported once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads the main menu on a 960x640 screen, runs the frame loop and takes the
/// player's input as typed commands, printing what the player would see and hear.
/// </summary>
public static class Program
{
	/// <summary>
	/// One frame at 60 frames per second; wait turns its seconds into a count of these frames.
	/// </summary>
	public const float FrameSeconds = 1f / 60f;

	public static void Main()
	{
		Console.WriteLine(Start());
		string line;
		// ReadLine gives null at end of input; quit still counts with spaces around it.
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Console.WriteLine(Run(line));
		}
	}

	public static string Start()
	{
		Screen.SetResolution(960, 640, false);
		Scenes.Register();
		EngineHost.LoadScene(0);
		return Status();
	}

	/// <summary>
	/// Runs one command and returns what it printed, ending with the status.
	/// </summary>
	public static string Run(string line)
	{
		// Runs of spaces and tabs count as one separator, so a blank line gives no words and only
		// prints the status.
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return Status();
		}
		try
		{
			string said = Do(words);
			// Do returns null when it has nothing to report, and then only the status is printed.
			return said == null ? Status() : said + "\n" + Status();
		}
		catch (FormatException)
		{
			// Number uses float.Parse, so a bad number after wait or screen ends up here, and the
			// status is not printed.
			return "not a number in: " + line;
		}
	}

	static string Do(string[] words)
	{
		// The words after the command, joined with single spaces, serve as the object name for
		// click and show, so names may contain spaces.
		string rest = string.Join(" ", words, 1, words.Length - 1);
		float x, y;
		// Both coordinates must parse, or the command falls through to a click by name: click 12
		// Box is treated as a click on an object named "12 Box".
		if (words[0] == "click" && words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
		{
			EngineHost.PressMouse(new Vector3(x, y, 0));
			return Frame();
		}
		// Pairing the command with its word count sends a wrong number of arguments to default.
		// Click and show are fixed at 2 so their names can be any length. For example, send MCP Go
		// gives send/3 and send MCP Go 5 gives send/4.
		switch (words[0] + "/" + (words[0] == "click" || words[0] == "show" ? 2 : words.Length))
		{
			case "wait/2":
				// Rounded frame count: wait 0.5 gives 0.5 / (1/60) = 30 frames, and a negative
				// value runs none.
				for (int i = (int)Math.Round(Number(words[1]) / FrameSeconds); i > 0; i--)
				{
					EngineHost.Frame(FrameSeconds);
				}
				return null;
			case "click/2":
				GameObject target = InView(rest);
				if (target == null)
				{
					return "no live object named " + rest;
				}
				// A UI button is pressed through its onClick. Any other object is clicked at the
				// pixel where its position projects, so scripts that read the mouse see a press
				// there.
				Button button = target.GetComponent<Button>();
				if (button != null)
				{
					button.onClick.Invoke();
				}
				else
				{
					EngineHost.PressMouse(Camera.main.WorldToScreenPoint(target.transform.position));
				}
				return Frame();
			case "key/2":
				KeyCode key;
				// Enum.TryParse is case-sensitive here, so key escape is reported as unknown.
				if (!Enum.TryParse(words[1], out key))
				{
					return "unknown key " + words[1];
				}
				EngineHost.PressKey(key);
				return Frame();
			case "send/3":
			case "send/4":
				GameObject receiver = GameObject.Find(words[1]);
				if (receiver == null)
				{
					return "no live object named " + words[1];
				}
				try
				{
					// The optional fourth word goes to the method as a string. With no method of
					// that name on any script, SendMessage throws and the error is reported.
					receiver.SendMessage(words[2], words.Length == 4 ? words[3] : null);
				}
				catch (MissingMethodException)
				{
					return words[1] + " has no method " + words[2];
				}
				return Frame();
			case "screen/3":
				// The cast truncates: screen 800.9 600 gives 800 x 600.
				Screen.SetResolution((int)Number(words[1]), (int)Number(words[2]), false);
				return Frame();
			case "show/2":
				return Describe(rest);
			default:
				return "unknown command: " + string.Join(" ", words);
		}
	}

	/// <summary>
	/// The first live object of that name that shows through the main camera, else the first.
	/// </summary>
	static GameObject InView(string name)
	{
		GameObject found = null;
		foreach (GameObject go in EngineHost.Live())
		{
			if (go.name != name)
			{
				continue;
			}
			Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
			// z > 0 keeps points in front of the camera, and pixelRect limits them to the camera's
			// part of the screen.
			if (p.z > 0 && Camera.main.pixelRect.Contains(p))
			{
				return go;
			}
			// Only the first match is kept, so an off-screen object is used only when no object of
			// that name is in view.
			found = found ?? go;
		}
		return found;
	}

	static string Frame()
	{
		EngineHost.Frame(FrameSeconds);
		return null;
	}

	static float Number(string word)
	{
		// The invariant culture makes a dot the decimal separator whatever the system locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// What a renderer would show of a live object.
	/// </summary>
	static string Describe(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			return "no live object named " + name;
		}
		StringBuilder s = new StringBuilder();
		s.Append(name + ": position " + go.transform.position + ", scale " + go.transform.localScale + ", active " + go.activeInHierarchy
			+ ", rotation " + go.transform.rotation);
		Renderer renderer = go.GetComponent<Renderer>();
		if (renderer != null)
		{
			// Reading renderer.material gives the renderer its own copy of the shared material on
			// first use, so this report can create that copy.
			s.Append("\n  renderer enabled " + renderer.enabled + ", colour " + renderer.material.color
				+ ", texture offset " + renderer.material.GetTextureOffset("_MainTex"));
		}
		Camera cam = go.GetComponent<Camera>();
		if (cam != null)
		{
			s.Append("\n  camera rect " + cam.rect);
		}
		AudioSource sound = go.GetComponent<AudioSource>();
		if (sound != null)
		{
			s.Append("\n  sound " + (sound.clip != null ? sound.clip.name : "none") + ", playing " + sound.isPlaying
				+ ", pitch " + sound.pitch.ToString("F2", CultureInfo.InvariantCulture) + ", loop " + sound.loop);
		}
		return s.ToString();
	}

	/// <summary>
	/// The scene, time scale and volume; visible texts; enemies; clips started since the last status.
	/// </summary>
	public static string Status()
	{
		StringBuilder s = new StringBuilder();
		s.AppendFormat(CultureInfo.InvariantCulture, "[scene {0}] time scale {1}, volume {2:F2}",
			EngineHost.LoadedScene, Time.timeScale, AudioListener.volume);
		foreach (GameObject go in EngineHost.Live())
		{
			Text text = go.GetComponent<Text>();
			// Texts that are only whitespace, such as a cleared HUD line, are skipped.
			if (text != null && text.text.Trim().Length > 0)
			{
				s.Append("\n  text " + go.name + ": " + text.text.Replace("\n", " / "));
			}
		}
		// Scenes tags every enemy body and every fleet parent, so a fleet lists its parent and
		// each member.
		foreach (GameObject rock in GameObject.FindGameObjectsWithTag("SpaceRock"))
		{
			s.Append("\n  enemy " + rock.name + " at " + rock.transform.position);
		}
		foreach (KeyValuePair<AudioSource, AudioClip> heard in EngineHost.Heard)
		{
			// The pan is printed only when it is not zero.
			string pan = heard.Key.panStereo == 0f ? "" : string.Format(CultureInfo.InvariantCulture, ", pan {0:F2}", heard.Key.panStereo);
			s.Append("\n  heard " + heard.Value.name + " (" + heard.Key.name + pan + ")");
		}
		// Clearing here means each recorded clip appears in exactly one status.
		EngineHost.Heard.Clear();
		return s.ToString();
	}
}
