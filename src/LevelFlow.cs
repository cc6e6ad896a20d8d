/*
 * Load always returns a cave with a non-null level list, even when its file is missing. Each
 * level's progress is read from PlayerPrefs under keys built from the cave name and the level
 * index, so renaming a cave or reordering its levels moves saved scores and stars to other levels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One cave: its levels in play order (index 0 first), colours and tile views of its own.
/// </summary>
[Serializable]
public class LevelFlow
{
	public string name;
	public string[] levels = new string[0];
	public Color backColor = Color.black;
	public Color backdepthColor = Color.black;
	public Color depthColor = Color.black;
	public Color dirtColor = Color.white;
	public Color rockColor = Color.white;
	/// <summary>
	/// Integer tile ids paired with prefab paths; this stays null when the file gives none.
	/// </summary>
	public sKeyValuePair<int, string>[] tilePrefabPaths;

	/// <summary>
	/// Reads Game/Caves/&lt;cave&gt;.txt; a missing file gives a cave without levels.
	/// </summary>
	public static LevelFlow Load(string cave)
	{
		LevelFlow flow = ResourceManager.DeserializeFromTextFile<LevelFlow>("Game/Caves/" + cave + ".txt");
		if (flow == null) {
			Debug.Log("Cave not found: " + cave);
			flow = new LevelFlow();
		}
		if (string.IsNullOrEmpty(flow.name)) {
			// A name given in the file is kept even if it differs from the requested one, and the
			// save keys use it.
			flow.name = cave;
		}
		if (flow.levels == null) {
			flow.levels = new string[0];
		}
		return flow;
	}

	public int GetNumLevels()
	{
		return levels.Length;
	}

	public string GetLevelName(int level)
	{
		// Out of range gives null: with three levels, index 3 or -1 returns null.
		if (level < 0 || level >= levels.Length) {
			return null;
		}
		return levels[level];
	}

	public string GetScoreKey(int level)
	{
		// For cave "A" and level 2 this gives "A.2.score"; the stars key follows the same pattern.
		return name + "." + level + ".score";
	}

	public string GetStarsKey(int level)
	{
		return name + "." + level + ".stars";
	}

	public int GetNumStars(int level)
	{
		return PlayerPrefs.GetInt(GetStarsKey(level), 0);
	}

	public int GetTotalScore()
	{
		int total = 0;
		for (int i = 0; i < levels.Length; i++) {
			// A level never scored counts as 0 in the total.
			total += PlayerPrefs.GetInt(GetScoreKey(i), 0);
		}
		return total;
	}

	public Dictionary<TileId, string> GetTilePrefabPaths()
	{
		Dictionary<TileId, string> paths = new Dictionary<TileId, string>();
		if (tilePrefabPaths != null) {
			for (int i = 0; i < tilePrefabPaths.Length; i++) {
				// Any int casts to TileId without a check, and a later pair with the same id
				// overwrites an earlier one.
				paths[(TileId)tilePrefabPaths[i].Key] = tilePrefabPaths[i].Value;
			}
		}
		return paths;
	}
}
