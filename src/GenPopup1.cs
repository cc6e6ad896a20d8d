/// <summary>
/// After base setup, sets the inherited button's function name to "ActionBack2" and gives it the x
/// sprites and the cancel sound.
/// </summary>
public class GenPopup1 : ButtonBase
{
	protected override void Start ()
	{
		base.Start();
		_functionName = "ActionBack2";
		_spriteName = "btn_x";
		_spriteNamePress = "btn_x_press";
		_sfx = "UI/SFX/Cancel";
	}
}
