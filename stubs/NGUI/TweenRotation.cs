// Stand-in for the NGUI UI toolkit's rotation tween: moves the local Euler angles from one value to another.
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localEulerAngles = from + (to - from) * factor;
	}
}
