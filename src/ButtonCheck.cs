using UnityEngine;

/// <summary>
/// An option button whose check mark shows whether it is the chosen one.
/// </summary>
public class ButtonCheck : MonoBehaviour
{
	public UISprite Checkmark;

	public void Check()
	{
		Checkmark.enabled = true;
	}

	public void Uncheck()
	{
		Checkmark.enabled = false;
	}
}
