using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: does the engine's part (scenes, frames, touches, keys) and reads commands, one a
/// line, from standard input.
/// </summary>
public static class Program
{
	public static void Main()
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DATA"))) {
			Environment.SetEnvironmentVariable("GAME_DATA", Path.Combine(Environment.CurrentDirectory, "gamedata"));
		}
		Host.Reset();
		Scenes.Start();
		Host.Frames(70);
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim() == "quit") {
				break;
			}
			try {
				Console.Write(Run(line));
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
		Host.SendQuit();
	}

	/// <summary>
	/// Runs one command and returns what it prints.
	/// </summary>
	public static string Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) {
			return string.Empty;
		}
		switch (words[0]) {
		case "frames":
			Host.Frames(int.Parse(words[1]));
			return string.Empty;
		case "tap":
			UICamera.Tap(Find(Rest(words, 1)));
			Host.Frame();
			return string.Empty;
		case "drag":
			UICamera.Drag(Find(words[1]), new Vector2(float.Parse(words[2]), float.Parse(words[3])));
			Host.Frame();
			return string.Empty;
		case "key":
			int frames = words.Length > 2 ? int.Parse(words[2]) : 1;
			Host.Hold(words[1], frames);
			Host.Frames(frames + 1);
			return string.Empty;
		case "screen":
			UIController.GetInstance().MoveForward(words[1]);
			// The rows a screen adds in its Start start in the frame after.
			Host.Frames(2);
			return string.Empty;
		case "send":
			Find(words[1]).SendMessage(words[2], Argument(words.Length > 3 ? Rest(words, 3) : null));
			Host.Frame();
			return string.Empty;
		case "show":
			return Show();
		}
		return "unknown command: " + words[0] + "\n";
	}

	// A message's argument as a plug-in sends it: none, true/false, or text.
	static object Argument(string text)
	{
		bool flag;
		return text != null && bool.TryParse(text, out flag) ? flag : text;
	}

	static string Rest(string[] words, int from)
	{
		return string.Join(" ", words, from, words.Length - from);
	}

	/// <summary>
	/// A path below the UI root (the screens and overlays), or a scene path such as /Controller;
	/// "#N" after the last name picks the Nth object of that name (from 1).
	/// </summary>
	public static GameObject Find(string path)
	{
		int mark = path.LastIndexOf('#');
		if (mark > 0 && path.LastIndexOf('/') < mark) {
			return Nth(path.Substring(0, mark), int.Parse(path.Substring(mark + 1)));
		}
		GameObject go = path.StartsWith("/") ? GameObject.Find(path) : GameObject.Find("/UI Root/" + path);
		if (go == null) {
			throw new ArgumentException("nothing at " + path);
		}
		return go;
	}

	static GameObject Nth(string path, int n)
	{
		int slash = path.LastIndexOf('/');
		int seen = 0;
		foreach (Transform child in Find(path.Substring(0, slash)).transform) {
			if (child.name == path.Substring(slash + 1) && ++seen == n) {
				return child.gameObject;
			}
		}
		throw new ArgumentException("no such object: " + path + "#" + n);
	}

	/// <summary>
	/// The active labels under the UI root as "path: text", then the board while a level is loaded.
	/// </summary>
	public static string Show()
	{
		StringBuilder text = new StringBuilder();
		GameObject root = GameObject.Find("/UI Root");
		foreach (UILabel label in root.GetComponentsInChildren<UILabel>()) {
			if (label.gameObject.activeInHierarchy && label.text.Length > 0) {
				text.Append(PathOf(label.transform, root.transform)).Append(": ").Append(label.text).Append('\n');
			}
		}
		GameController game = GameController.GetInstance();
		if (game != null && game.enabled && game.GetLevel() != null) {
			text.Append(Board.Draw(game));
		}
		return text.ToString();
	}

	static string PathOf(Transform t, Transform root)
	{
		string path = t.name;
		for (Transform p = t.parent; p != null && p != root; p = p.parent) {
			path = p.name + "/" + path;
		}
		return path;
	}
}
