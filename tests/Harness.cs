using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs on a fresh scene and an emptied data folder, and drives the game through the
/// start's own commands.
/// </summary>
public static class Harness
{
	static readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

	public static void Fresh()
	{
		if (Directory.Exists(Data)) {
			Directory.Delete(Data, true);
		}
		Directory.CreateDirectory(Data);
		Environment.SetEnvironmentVariable("GAME_DATA", Data);
		Debug.Quiet = true;
		Host.Reset();
		// A tile load that the last test left running ended with its scene.
		TileTypes.asyncLoadInProgress = false;
		// The boards the tests read hide no chest where they look: the draws are fixed.
		UnityEngine.Random.seed = 12345;
	}

	/// <summary>
	/// Fresh scene, then the start: preload, main scene, title, world select.
	/// </summary>
	public static void StartGame()
	{
		Fresh();
		Scenes.Start();
		Host.Frames(70);
	}

	/// <summary>
	/// Runs the start's commands and returns what they print.
	/// </summary>
	public static string Run(params string[] commands)
	{
		StringBuilder output = new StringBuilder();
		foreach (string command in commands) {
			output.Append(Program.Run(command));
		}
		return output.ToString();
	}
}
