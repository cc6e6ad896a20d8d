/*
 * Store button whose two child buttons forward their clicks to the ScreenStore's Gold and Prop
 * handlers. Its icon can be replaced either before or after Start.
 */
using UnityEngine;

public class GoldButton : ButtonBase
{
	public ScreenStore sc;
	public GameObject gold1Btn;
	public GameObject prop1Btn;

	private bool _isStarted;

	protected override void Start ()
	{
		base.Start();
		UIEventListener.Get(gold1Btn).onClick = Gold;
		UIEventListener.Get(prop1Btn).onClick = Prop;
		_sfx = "UI/SFX/Select";
		_isStarted = true;
		Refresh();
	}

	public void Gold(GameObject btn)
	{
		sc.Gold();
	}

	public void Prop(GameObject btn)
	{
		sc.Prop();
	}

	public void OverrideIcon(string name)
	{
		_spriteName = name;
		// Before Start the new name is only stored, and Start's own Refresh then shows it.
		if (_isStarted) {
			Refresh();
		}
	}
}
