/*
 * Blinks a hand sprite between the pressed and unpressed icons every 0.25 seconds, and enables
 * Target only in the pressed phase. With AnimatedWhenPaused set, it counts real time, so it keeps
 * blinking while the game's time scale is stopped.
 */
using UnityEngine;

public sealed class TutorialHand : MonoBehaviour
{
	private float _updateTime;
	private bool _pressed;
	private UISprite _sprite;
	
	public UISprite Target;
	public bool AnimatedWhenPaused;
	
	private const float _animationDeltaTime = 0.25f;
	
	private void Start()
	{
		float _current = Time.time;
		if (AnimatedWhenPaused)
			_current = RealTime.time;
		
		_updateTime = _current + _animationDeltaTime;
		_sprite = GetComponent<UISprite>();
		// Starts pressed, so the first Refresh shows hand_down_icon and enables Target.
		_pressed = true;
		
		Refresh();
	}
	
	private void Update()
	{
		float _current = Time.time;
		if (AnimatedWhenPaused)
			_current = RealTime.time;
		
		if (_updateTime < _current)
		{
			_pressed = !_pressed;
			Refresh();
			
			_updateTime = _current + _animationDeltaTime;
		}
	}
	
	private void Refresh()
	{
		if (_pressed)
		{
			if (Target != null)
			{
				Target.enabled = true;
			}
			_sprite.spriteName = "hand_down_icon";
		}
		else
		{
			if (Target != null)
			{
				Target.enabled = false;
			}
			_sprite.spriteName = "hand_icon";
		}
	}
}
