using UnityEngine;

// handle the stages of a particular tutorial period
public abstract class TutorialOverlay : MonoBehaviour
{
	protected int step;  
	
	protected virtual void Start()
	{
		step = 0;
	}
	
	public virtual void ResetStep()
	{
		step = 0;
	}
	
	// called by the trigger to advance the tutorial step and refresh the display.
	public abstract void Trigger();
	
	public virtual void SetupForVirtualDPadControls(bool dpadOnLeft)
	{
	}
	
	public virtual void SetupForSlideControls(bool dpadOnLeft)
	{
	}
	
	/// <summary>
	/// Restarts every tweener from its start so the hand animation replays each time it is shown.
	/// </summary>
	protected void ShowHand(GameObject hand)
	{
		hand.SetActive(true);
		UITweener[] _tweeners = hand.GetComponents<UITweener>();
		for (int _i = 0; _i < _tweeners.Length; ++_i)
		{
			_tweeners[_i].ResetToBeginning();
			_tweeners[_i].PlayForward();
		}
	}
	
	protected void HideHand(GameObject hand)
	{
		hand.SetActive(false);
        Debug.Log(hand.name);
	}
}
