using UnityEngine;

/// <summary>
/// One direction of the on-screen d-pad: current and highlighted while a finger holds it.
/// </summary>
public class ButtonDpad : MonoBehaviour
{
	public GameObject Hilite;

	private bool _current;

	void OnPress(bool isPressed)
	{
		_current = isPressed;
		if (Hilite != null) {
			Hilite.SetActive(isPressed);
		}
	}

	public bool IsCurrent()
	{
		return _current;
	}

	public void UnHighlight()
	{
		OnPress(false);
	}
}
