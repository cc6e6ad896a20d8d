/*
 * Holds the charm table that ResourceManager writes to and reads back from Game/MysteryBox.txt.
 * Each entry is tagged with BoxAttribute bit flags.
 */
using UnityEngine;
using System;

public sealed class MysteryBox {

	[System.Flags]
	public enum BoxAttribute : uint
	{
		NONE = 0,
		CHARM = 1u << 0,
		POWERUP = 1u << 1,
		NOLIMIT = 1u << 2,
		UNLOCKSKIN = 1u << 3,
		UNLOCKCAVE = 1u << 4,
		DEVONLY = 1u << 5,
		CURRENCY = 1u << 6,
		UNLOCKBUNDLE = 1u << 7

	}

	public class CharmInfo{
		public string	ID;
		public string	iconname;
		public string	filename;
		public int		weight;
		public int		rarity;
		public int		totalAvailable;
		public BoxAttribute	type;
	    public string   displayName;
	    public string   reward;
	}

	public CharmInfo[] charms;

	public bool Save()
	{
		return ResourceManager.SerializeToTextFile("Game/MysteryBox.txt", this);
	}

	public static MysteryBox Load()
	{
		MysteryBox instance = ResourceManager.DeserializeFromTextFile<MysteryBox>("Game/MysteryBox.txt");
		return instance;
	}

	public static bool IsDevOnly(int attr) {
		// Checks only the DEVONLY bit (32), so attr 33 (CHARM plus DEVONLY) returns true and attr
		// 1 returns false.
		return ((attr & (uint)BoxAttribute.DEVONLY) != 0);
	}
	
}
