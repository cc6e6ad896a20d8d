/*
 * Describes one cave: its names, how it is unlocked and the stars it needs; the static helpers
 * test a CaveType without an instance.
 */
using System;

[Serializable]
public class CaveInfo
{
	public enum CaveType
	{
		Normal,
		StarUnlock,
		CharmUnlock,
		Purchase,
		DevOnly
	}

	public string name;
	public string displayName;
	public CaveType type;
	public int starsRequired;

	public int GetStarsRequired()
	{
		return starsRequired;
	}

	public static bool IsDevOnly(CaveType type)
	{
		return type == CaveType.DevOnly;
	}

	public static bool IsStarUnlock(CaveType type)
	{
		return type == CaveType.StarUnlock;
	}

	public static bool IsCharmUnlock(CaveType type)
	{
		return type == CaveType.CharmUnlock;
	}
}
