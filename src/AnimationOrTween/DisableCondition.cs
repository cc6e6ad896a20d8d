/*
 * Disable-after-play choices whose -1 and 1 values match Direction's Reverse and Forward.
 */
namespace AnimationOrTween {
public enum DisableCondition
{
	DisableAfterReverse = -1,
	DoNotDisable = 0,
	DisableAfterForward = 1,
}
}
