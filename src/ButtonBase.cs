using UnityEngine;

/// <summary>
/// A sprite button: pressed and normal sprites, a click sends _functionName up the hierarchy with
/// this object and plays _sfx. Subclasses set the fields after base.Start.
/// </summary>
public class ButtonBase : MonoBehaviour
{
	protected string _functionName;
	protected string _spriteName;
	protected string _spriteNamePress;
	protected string _sfx;

	private UISprite _sprite;

	protected virtual void Start()
	{
		_sprite = GetComponent<UISprite>();
	}

	protected void Refresh()
	{
		if (_sprite != null) {
			_sprite.spriteName = _spriteName;
		}
	}

	void OnPress(bool isPressed)
	{
		if (enabled && _sprite != null) {
			_sprite.spriteName = isPressed ? _spriteNamePress : _spriteName;
		}
	}

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(_functionName)) return;
		SendMessageUpwards(_functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		SoundManager.PlaySfx(_sfx);
	}
}
