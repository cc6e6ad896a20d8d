using UnityEngine;

public class ScreenLevelSelect : ScreenBase, IScreenLevelSelect
{
	public static bool isTeachThree;
	public static bool isTeachFour;

	public void ActionLevelSelect(int level) { throw new System.NotImplementedException(); }
}
