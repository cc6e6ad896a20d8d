/*
 * Three options, valued 0 to 2, for handling a disabled state before playing.
 */
namespace AnimationOrTween {
public enum EnableCondition
{
	DoNothing,
	EnableThenPlay,
	IgnoreDisabledState,
}
}
