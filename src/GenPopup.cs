/// <summary>
/// After base setup, sets the inherited button's function name to "ActionBack11" and gives it the x
/// sprites and the cancel sound.
/// </summary>
public class GenPopup : ButtonBase
{
	protected override void Start ()
	{
		base.Start();
		_functionName = "ActionBack11";
		_spriteName = "btn_x";
		_spriteNamePress = "btn_x_press";
		_sfx = "UI/SFX/Cancel";
	}
}
