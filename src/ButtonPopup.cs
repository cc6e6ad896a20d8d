using UnityEngine;

/// <summary>
/// A coloured popup button with a label: a click, while enabled, sends FunctionName up the
/// hierarchy with this object.
/// </summary>
public class ButtonPopup : MonoBehaviour
{
	public enum ButtonType
	{
		RED,
		BLACK,
		GREEN
	}

	public UILabel Label;
	public string FunctionName;
	public string Sfx = "UI/SFX/Select";

	private ButtonType _type = ButtonType.GREEN;

	public void SetLabel(string text)
	{
		Label.text = text;
	}

	public void SetType(ButtonType type)
	{
		_type = type;
		SetSprite(false);
	}

	// Sprites are named after the type: btn_red, btn_red_press ...
	private void SetSprite(bool pressed)
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null) {
			sprite.spriteName = "btn_" + _type.ToString().ToLower() + (pressed ? "_press" : "");
		}
	}

	void OnPress(bool isPressed)
	{
		if (enabled) {
			SetSprite(isPressed);
		}
	}

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(FunctionName)) return;
		SendMessageUpwards(FunctionName, gameObject, SendMessageOptions.DontRequireReceiver);
		SoundManager.PlaySfx(Sfx);
	}
}
