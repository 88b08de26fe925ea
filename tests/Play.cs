using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scenes as the program does and drives them with the player's commands.
/// </summary>
static class Play
{
	/// <summary>
	/// The main menu, with the engine's shared state reset and its random draws seeded.
	/// </summary>
	public static string Menu(int seed = 1)
	{
		Time.timeScale = 1f;
		GameState.WaveNumber = 0;
		GameState.CurrentLevel = 1;
		PlayerPrefs.SetInt("CurrentDifficultyLevel", 0);
		UnityEngine.Random.InitState(seed);
		EngineHost.Heard.Clear();
		EngineHost.Errors.Clear();
		return Program.Start();
	}

	/// <summary>
	/// The game scene, loaded with a saved difficulty; Start has not run yet.
	/// </summary>
	public static MCPScript Game(int difficulty = 1, int seed = 1)
	{
		Menu(seed);
		PlayerPrefs.SetInt("CurrentDifficultyLevel", difficulty);
		EngineHost.LoadScene(1);
		return Find<MCPScript>("MCP");
	}

	/// <summary>
	/// Runs a command; a script that threw on the way fails the test, as the engine only logs it.
	/// </summary>
	public static string Run(string command)
	{
		string printed = Program.Run(command);
		Assert.Empty(EngineHost.Errors);
		return printed;
	}

	public static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Text(string name)
	{
		return Find<Text>(name).text;
	}

	/// <summary>
	/// Waits in steps of a tenth of a second until the condition holds, and returns all that was printed.
	/// </summary>
	public static string Until(Func<bool> condition, float seconds = 20f)
	{
		StringBuilder printed = new StringBuilder();
		for (int i = 0; !condition(); i++)
		{
			Assert.True(i < seconds * 10, "timed out; last status:\n" + Program.Status());
			printed.AppendLine(Run("wait 0.1"));
		}
		return printed.ToString();
	}

	/// <summary>
	/// A live enemy of that name that shows through the main camera, or null.
	/// </summary>
	public static GameObject InView(string name)
	{
		foreach (GameObject rock in GameObject.FindGameObjectsWithTag("SpaceRock"))
		{
			Vector3 p = Camera.main.WorldToScreenPoint(rock.transform.position);
			if (rock.name == name && p.z > 0 && Camera.main.pixelRect.Contains(p))
			{
				return rock;
			}
		}
		return null;
	}

	public static int Count(string name)
	{
		return EngineHost.Live().FindAll(g => g.name == name).Count;
	}
}
