/*
 * Holds one level as read from a text file: the tile grid, time limit, diamonds needed, three
 * score thresholds and the token chance.
 */
using System;
using UnityEngine;

[Serializable]
public class Level
{
	public string name = string.Empty;
	public string tutorial = string.Empty;
	public string tutorialOverlay = string.Empty;
	public TileGrid grid = new TileGrid();
	public float timeToComplete;
	public int diamondsToComplete;
	public int[] scoreThreshold = new int[3];
	public float tokenPctChance;

	public Level() {}

	/// <summary>
	/// Reads Game/Levels/&lt;name&gt;.txt; null when there is no such level.
	/// </summary>
	public static Level Load(string name)
	{
		// A null or empty name returns null without reading any file.
		if (string.IsNullOrEmpty(name)) {
			return null;
		}
		Level level = ResourceManager.DeserializeFromTextFile<Level>("Game/Levels/" + name + ".txt");
		if (level == null) {
			Debug.Log("Level not found: " + name);
			return null;
		}
		// A name given in the file wins; only a file without one takes the requested name.
		if (string.IsNullOrEmpty(level.name)) {
			level.name = name;
		}
		// A file without a grid still yields a level with an empty grid, so callers need not check
		// it.
		if (level.grid == null) {
			level.grid = new TileGrid();
		}
		return level;
	}
}
