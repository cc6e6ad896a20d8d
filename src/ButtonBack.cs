/*
 * Sets a back button's action, sprites and cancel sound after the base Start runs.
 */
using UnityEngine;

public sealed class ButtonBack : ButtonBase
{
	public ButtonBack() : base () {}

	protected override void Start()
	{
		base.Start();
		_functionName = "ActionBack";
		_spriteName = "btn_back";
		_spriteNamePress = "btn_back_press";
		_sfx="UI/SFX/Cancel";
	}
}
