using System;
using UnityEngine;

/// <summary>
/// The heroes of Game/Characters.txt.
/// </summary>
[Serializable]
public class Character
{
	public enum CharacterType
	{
		Normal,
		DevOnly
	}

	public class CharacterInfo
	{
		public string ID;
		public string displayName;
		public string description;
		public string prefab;
		public string preview;
		public string goldPrice = "0";
		public string gatcha;
		public string gatchaCount = "0";
		public string powerType = "none";
		public string powerValue = "0";
		public CharacterType type;
	}

	public CharacterInfo[] characters = new CharacterInfo[0];

	public static bool IsDevOnly(CharacterType type)
	{
		return type == CharacterType.DevOnly;
	}

	/// <summary>
	/// The bonus as shown to the player, e.g. "+3 s freeze"; the localized text takes the value as {0}.
	/// </summary>
	public static string BonusInfoString(CharacterInfo info)
	{
		if (info != null && info.powerType == "freeze") {
			return string.Format(Localization.Get("STR_BONUS_FREEZE"), info.powerValue);
		}
		if (info != null && info.powerType == "score2x") {
			return string.Format(Localization.Get("STR_BONUS_SCORE2X"), info.powerValue);
		}
		return Localization.Get("STR_BONUS_NONE");
	}
}
