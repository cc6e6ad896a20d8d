// Stand-in for the NGUI UI toolkit's UI root: registers the enabled roots and broadcasts messages under them.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }

	// Sends the message to every object under every root.
	public static void Broadcast(string funcName)
	{
		foreach (UIRoot root in list.ToArray())
			if (root != null) root.gameObject.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}
}
