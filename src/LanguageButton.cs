/*
 * A language-choice button that holds a display label and a language value. When checked it shows
 * a checkmark, a gold sprite and a different label effect color.
 */
using UnityEngine;

public sealed class LanguageButton : ButtonBase
{
	public UILabel Label;
	private string _language;
	public UISprite Checkmark;
	private bool _isStarted;

	protected override void Start ()
	{
		base.Start();
		_functionName = "ActionSelect";
		// A sprite set by Check or Uncheck before Start is kept rather than replaced by the
		// default.
		if (_spriteName == null) {
			_spriteName = "btn_level";
		}
		_spriteNamePress = "btn_level_press";
		_sfx = "UI/SFX/Select";
		_isStarted = true;
		Refresh();
	}

	public void SetLanguage(string label, string language)
	{
		Label.text = label;
		_language = language;
	}

	public string GetLanguage()
	{
		return _language;
	}

	public void Check()
	{
		Checkmark.enabled = true;
		SetLabelColor(new Color(0.46f, 0.29f, 0.07f));
		_spriteName = "btn_level_gold";
		// Before Start the sprite name is only stored, and Start's Refresh applies it.
		if (_isStarted) {
			Refresh();
		}
	}

	public void Uncheck()
	{
		Checkmark.enabled = false;
		SetLabelColor(new Color(0.11f, 0.34f, 0.45f));
		_spriteName = "btn_level";
		if (_isStarted) {
			Refresh();
		}
	}

	private void SetLabelColor(Color color)
	{
		// The color goes to the effect (shadow or outline) color of the first UILabel on this
		// object or its children.
		UILabel label = transform.GetComponentInChildren<UILabel>();
		if (label != null) {
			label.effectColor = color;
		}
	}
}
