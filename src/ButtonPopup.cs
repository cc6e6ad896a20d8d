using UnityEngine;

public class ButtonPopup : MonoBehaviour
{
	public enum ButtonType
	{
		RED,
		BLACK,
		GREEN
	}

	public void SetLabel(string text) { throw new System.NotImplementedException(); }
	public void SetType(ButtonType type) { throw new System.NotImplementedException(); }
}
