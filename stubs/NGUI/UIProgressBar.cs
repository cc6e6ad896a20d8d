// Stand-in for the NGUI UI toolkit's progress bar: keeps a value between 0 and 1, draws nothing.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] protected float mValue;

	public float value
	{
		get { return mValue; }
		set {
			float v = value < 0f ? 0f : (value > 1f ? 1f : value);
			if (v == mValue) return;
			mValue = v;
		}
	}
}
