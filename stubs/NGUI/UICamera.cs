// Stand-in for what the NGUI UI toolkit's touch camera sends to a touched object; the host calls it.
using UnityEngine;

public static class UICamera
{
	// A touch that presses, releases and clicks.
	public static void Tap(GameObject go)
	{
		Press(go, true);
		Press(go, false);
		Click(go);
	}

	public static void Press(GameObject go, bool pressed)
	{
		if (go != null) go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
	}

	public static void Click(GameObject go)
	{
		if (go != null) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	// A touch that presses, drags by delta and releases.
	public static void Drag(GameObject go, Vector2 delta)
	{
		Press(go, true);
		if (go != null) go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
		Press(go, false);
	}
}
