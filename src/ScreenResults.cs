using UnityEngine;

public class ScreenResults : ScreenBase
{
	public static bool isTeachStep;
}
