// Stand-in for the platform achievements service: records the unlocked characters.
using System.Collections.Generic;

public static class Achievements
{
	public static List<string> Unlocked = new List<string>();

	public static void UnlockCharacter(string id) { Unlocked.Add(id); }
}
