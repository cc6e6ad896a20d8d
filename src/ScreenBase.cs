using UnityEngine;

public class ScreenBase : MonoBehaviour
{
	public virtual void OnNetworkError(string reason, System.Action callback)
	{
	}

	protected Controller GetController()
	{
		return Controller.GetInstance();
	}

	protected void MoveForward(string whereTo)
	{
		UIController.GetInstance().MoveForward(whereTo);
	}

	protected void MoveBackward()
	{
		UIController.GetInstance().MoveBackward();
	}
}
