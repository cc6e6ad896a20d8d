using UnityEngine;

public class VFX_ResetTweens : MonoBehaviour
{
	public void PlayTweens() { throw new System.NotImplementedException(); }
}
