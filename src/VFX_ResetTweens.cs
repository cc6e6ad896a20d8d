using UnityEngine;

/// <summary>
/// Replays every tween on this object and below it from the start.
/// </summary>
public class VFX_ResetTweens : MonoBehaviour
{
	public void PlayTweens()
	{
		UITweener[] tweens = GetComponentsInChildren<UITweener>(true);
		for (int i = 0; i < tweens.Length; i++) {
			tweens[i].ResetToBeginning();
			tweens[i].PlayForward();
		}
	}
}
