/*
 * Serializable world data: the cave list and diamond point values, saved to and loaded from
 * Game/WorldsInfo.txt through ResourceManager. Static helpers keep purchase and unlock flags in
 * PlayerPrefs under the name plus ".purchased" or ".unlocked". Cave lookup matches a name or a
 * display name and feeds the lock check, localized names and the summed score of all caves.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class WorldsInfo
{
	public int version;

	public CaveInfo[] caves;

	public int redDiamondPoints;

	public int blueDiamondPoints;

	public int greenDiamondPoints;

	public int yellowDiamondPoints;

	public int maxDiamondCombo;

	public static bool IsPurchased(string name)
	{
		bool result = false;
		string text = name + ".purchased";
		if (PlayerPrefs.HasKey(text))
		{
			// True only when the key exists and holds 1.
			result = (PlayerPrefs.GetInt(text) == 1);
		}
		return result;
	}

	public static void Purchase(string name)
	{
		string key = name + ".purchased";
		PlayerPrefs.SetInt(key, 1);
		// PlayerPrefs.Save writes the flag to disk at once instead of at application exit.
		PlayerPrefs.Save();
	}

	public bool IsLocked(string name)
	{
		bool flag = false;
		// An unknown name returns null here, and caveInfo.type then throws.
		CaveInfo caveInfo = GetCaveInfo(name);
		flag |= CaveInfo.IsCharmUnlock(caveInfo.type);
		flag |= CaveInfo.IsStarUnlock(caveInfo.type);
		// A cave is locked only if its type needs a charm or star unlock and no stored ".unlocked"
		// value equals 1. A missing key keeps it locked.
		if (flag)
		{
			string text = name + ".unlocked";
			if (PlayerPrefs.HasKey(text))
			{
				flag = (PlayerPrefs.GetInt(text) != 1);
			}
		}
		return flag;
	}

	public static void Unlock(string name)
	{
		string key = name + ".unlocked";
		PlayerPrefs.SetInt(key, 1);
		PlayerPrefs.Save();
	}

	public CaveInfo GetCaveInfo(string name)
	{
		// The first cave whose name or displayName matches wins.
		for (int i = 0; i < caves.Length; i++)
		{
			if (name == caves[i].name || name == caves[i].displayName)
			{
				return caves[i];
			}
		}
		return null;
	}

	public string FormatCaveName(string name, int index)
	{
		CaveInfo caveInfo = GetCaveInfo(name);
		string text = Localization.Get(caveInfo.displayName);
		// index is zero-based: index 2 appends " 3" to the localized name.
		int num = index + 1;
		return text + " " + num;
	}

	public int GetTotalScore()
	{
		int num = 0;
		int num2 = 0;
		while (num2 < caves.Length)
		{
			// Loads each cave's LevelFlow in turn, so the cost grows with the number of caves.
			LevelFlow levelFlow = LevelFlow.Load(caves[num2].name);
			num += levelFlow.GetTotalScore();
			num2++;
		}
		return num;
	}

	public bool Save()
	{
		return ResourceManager.SerializeToTextFile("Game/WorldsInfo.txt", this);
	}

	public static WorldsInfo Load()
	{
		return ResourceManager.DeserializeFromTextFile<WorldsInfo>("Game/WorldsInfo.txt");
	}
}
