using UnityEngine;

public class Continue : ScreenBase
{
	public static bool isDestroy;
	public static bool _isShowClose;
	public static bool _isShow;
}
