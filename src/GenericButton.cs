/*
 * Swaps between normal and pressed sprites while the button is held. On click it sends
 * FunctionName as a message to a target object and plays a sound.
 */
using UnityEngine;

public sealed class GenericButton : MonoBehaviour
{
	public UISprite Background;
	public GameObject Target;
	public string FunctionName;
	public AudioClip Sfx;
	public string SpriteName;
	public string SpriteNamePress;

	void Start ()
	{
		// Without a set Target the parent object receives the message, and without a Background
		// the sprite on this object is swapped.
		if (Target == null) {
			Target = gameObject.transform.parent.gameObject;
		}
		if (Background == null) {
			Background = GetComponent<UISprite>();
		}
	}

	void OnPress(bool isPressed)
	{
		if (!enabled) return;

		if (isPressed) {
			Background.spriteName = SpriteNamePress;
		} else {
			Background.spriteName = SpriteName;
		}
	}

	void OnClick()
	{
		if (enabled) {
			TriggerAction();
		}
	}

	private void TriggerAction()
	{
		// An empty FunctionName makes the click silent: no message is sent and no sound plays.
		if (string.IsNullOrEmpty(FunctionName)) return;

		// The button's own object is passed as the message argument, and a target without that
		// method is ignored.
		Target.SendMessage(FunctionName, gameObject, SendMessageOptions.DontRequireReceiver);
		SoundManager.PlaySfx(Sfx);
	}
}
