using UnityEngine;

public class ScreenBase : MonoBehaviour
{
	/// <summary>
	/// Shows the network-error popup once at a time; its yes calls the retry callback.
	/// </summary>
	public virtual void OnNetworkError(string reason, System.Action callback)
	{
		if (scVars.bNetworkErrorPopupVisible) {
			return;
		}
		scVars.bNetworkErrorPopupVisible = true;
		UIController.GetInstance().LoadPopup("STR_NETWORK_ERROR_TITLE", "STR_NETWORK_ERROR", "STR_RETRY", "STR_CANCEL", delegate(bool retry) {
			scVars.bNetworkErrorPopupVisible = false;
			if (retry && callback != null) {
				callback();
			}
		}, true);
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
