// Stand-in for the NGUI UI toolkit's tween base: advances a 0..1 factor on the unscaled clock and applies it.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	[SerializeField] protected float mFactor;
	[SerializeField] protected int mDirection = 1;

	// As NGUI's tweens have it: a message sent to this object when a Once tween reaches its end.
	public GameObject eventReceiver;
	public string callWhenFinished;

	public float tweenFactor { get { return mFactor; } set { mFactor = value < 0f ? 0f : (value > 1f ? 1f : value); } }

	public void PlayForward() { Play(true); }

	public void Play(bool forward)
	{
		mDirection = forward ? 1 : -1;
		enabled = true;
	}

	// Back to the start of the current direction.
	public void ResetToBeginning()
	{
		mFactor = mDirection < 0 ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected virtual void Update()
	{
		float dt = Time.unscaledDeltaTime;
		mFactor += mDirection * (duration > 0f ? dt / duration : 1f);
		bool finished = false;
		if (style == Style.Loop) {
			if (mFactor > 1f || mFactor < 0f) mFactor -= (float)System.Math.Floor(mFactor);
		} else if (style == Style.PingPong) {
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -1; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1; }
			tweenFactor = mFactor;
		} else {
			finished = mDirection > 0 ? mFactor >= 1f : mFactor <= 0f;
			tweenFactor = mFactor;
		}
		Sample(mFactor, finished);
		if (finished) {
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Sample(float factor, bool isFinished) { OnUpdate(factor, isFinished); }

	protected abstract void OnUpdate(float factor, bool isFinished);
}
