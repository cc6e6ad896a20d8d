/*
 * Shows a modal popup with one or two buttons and reports the player's choice through a one-shot
 * callback. Awake pushes window focus onto this popup and Start hooks the back key. SetPopup fills
 * the texts and picks the button layout, and SetCallback stores the handler. ActionYes and
 * ActionNo each pop focus, unload the popup and then run the callback. The back key gives No when
 * two buttons are shown and Yes when only one is.
 */
using UnityEngine;

public sealed class GenPop : MonoBehaviour
{
	public UISprite Yes;
	public UISprite No;
	public UILabel Message;
	public UILabel Title;
	public UISprite Frame;

	private GenPopCallback Callback;
	/// <summary>
	/// ActionBack reads this button count to decide which answer the back key gives.
	/// </summary>
	private int _numButtons = 2;

	public JoystickNav scNavYes;
	public JoystickNav scNavNo;

	public delegate void GenPopCallback(bool value);

	void Start ()
	{
		InputCtrl.backPressedEvent += ActionBack;
	}

	public void SetPopup(string title, string message, string yes, string no, bool bLocalize = true)
	{
		if (bLocalize) {
			Title.text = Localization.Get(title);
			Message.text = Localization.Get(message);
		} else {
			Title.text = title;
			Message.text = message;
		}

		ButtonPopup button;
		if (Yes != null) {
			button = Yes.GetComponent<ButtonPopup>();
			if (bLocalize) {
				button.SetLabel(Localization.Get(yes));
			} else {
				button.SetLabel(yes);
			}
		}

		if (no != null) {
			button = No.GetComponent<ButtonPopup>();
			if (bLocalize) {
				button.SetLabel(Localization.Get(no));
			} else {
				button.SetLabel(no);
			}
			_numButtons = 2;
		} else {
			// single button: center "yes" and hide "no"
			Yes.leftAnchor.absolute = -(Yes.width / 2);
			Yes.rightAnchor.absolute = Yes.width / 2;
			No.gameObject.SetActive(false);
			Yes.gameObject.GetComponent<JoystickNav>().StartHere = true;
			Yes.gameObject.SetActive(true);
			_numButtons = 1;
		}
	}

	void Awake ()
	{
		InputCtrl.PushWindowFocus(transform);
	}

	public void SetCallback(GenPopCallback function)
	{
		Callback = function;
	}

	private void ClearCallback()
	{
		Callback = null;
	}

	private void ActionYes()
	{
		InputCtrl.PopWindowFocus(transform);
		UIController.GetInstance().UnloadPopup();
		// The callback runs once and is then cleared, so any later answer calls nothing.
		if (Callback != null) {
			Callback(true);
			ClearCallback();
		}
	}

	private void ActionNo()
	{
		InputCtrl.PopWindowFocus(transform);
		UIController.GetInstance().UnloadPopup();
		if (Callback != null) {
			Callback(false);
			ClearCallback();
		}
	}

	private void ActionBack()
	{
		Debug.Log("-------------Finished--------------14-----------");
		if (_numButtons > 1) {
			ActionNo();
		} else {
			ActionYes();
		}
	}

	void OnDestroy ()
	{
		InputCtrl.backPressedEvent -= ActionBack;
	}
}
