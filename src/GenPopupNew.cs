/*
 * Shows the linked popup for one second, then hides it and asks UIController to move forward to
 * "stamina". Invoke calls ActionBack by name once the delay has passed.
 */
using UnityEngine;

public class GenPopupNew : MonoBehaviour
{
	public GameObject GenPopup;

	void Start ()
	{
		this.GenPopup.SetActive(true);
		Invoke("ActionBack", 1f);
	}

	private void ActionBack()
	{
		Debug.Log("-------------Finished--------------15---------");
		this.GenPopup.SetActive(false);
		CleanupAndMoveForward("stamina");
	}

	private void CleanupAndMoveForward(string whereTo)
	{
		MoveForward(whereTo);
	}

	public void MoveForward(string whereTo)
	{
		UIController.GetInstance().MoveForward(whereTo);
	}
}
