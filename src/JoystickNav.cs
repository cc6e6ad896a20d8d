/*
 * Marks one UI element as a joystick-navigation stop, with up to four neighbour links per
 * direction and an optional highlight object. Activate and Deactivate show or hide the highlight
 * and set the selected flag that IsSelected reports. GetNavTarget picks a neighbour from a
 * direction's primary and alternative links.
 */
using UnityEngine;

public sealed class JoystickNav : MonoBehaviour
{
	public JoystickNav Left;
	public JoystickNav Right;
	public JoystickNav Up;
	public JoystickNav Down;

	public JoystickNav AltLeft;
	public JoystickNav AltRight;
	public JoystickNav AltUp;
	public JoystickNav AltDown;

	public JoystickNav Alt2Left;
	public JoystickNav Alt2Right;
	public JoystickNav Alt2Up;
	public JoystickNav Alt2Down;

	public JoystickNav Alt3Left;
	public JoystickNav Alt3Right;
	public JoystickNav Alt3Up;
	public JoystickNav Alt3Down;

	public GameObject Hilite;
	/// <summary>
	/// GenPop sets this on its Yes button when the popup has only one button.
	/// </summary>
	public bool StartHere;

	private bool bLockX;
	private bool bLockY;
	private bool bEnabled;
	private bool bIsJoystickAttached;
	private scVars scVarConnect;

	public string ParentMethod = string.Empty;
	public string ParentScrollLeft = string.Empty;
	public string ParentScrollRight = string.Empty;

	private float fClickTimer = 0.5f;
	private float fTimer = 1f;

	void OnEnable ()
	{
		// Looks up scVars on the root object "/Social" each time the component is enabled.
		scVarConnect = GameObject.Find("/Social").GetComponent<scVars>();
		// Enabling hides the highlight and clears the selection; without a Hilite the selected
		// flag is left as it was.
		if (Hilite != null) {
			Hilite.SetActive(false);
			bEnabled = false;
		}
	}

	public void Activate()
	{
		if (Hilite != null) {
			Hilite.SetActive(true);
		}
		bEnabled = true;
	}

	/// <summary>
	/// Returns the first target that is active in the hierarchy, falling back through the alternatives
	/// </summary>
	private JoystickNav GetNavTarget(JoystickNav navA, JoystickNav navB, JoystickNav navC, JoystickNav navD)
	{
		// A link falls through only when it is set but inactive. A null link is returned at once,
		// and navD is returned even if inactive, so with navA inactive and navB null the result is
		// null.
		JoystickNav target = navA;
		if (target != null && !target.gameObject.activeInHierarchy) {
			target = navB;
			if (target != null && !target.gameObject.activeInHierarchy) {
				target = navC;
				if (target != null && !target.gameObject.activeInHierarchy) {
					target = navD;
				}
			}
		}
		return target;
	}

	public void Deactivate()
	{
		if (Hilite != null) {
			Hilite.SetActive(false);
		}
		bEnabled = false;
	}

	public bool IsSelected()
	{
		return bEnabled;
	}
}
