/*
 * Passes each message on unchanged to Unity's Debug.Log.
 */
using UnityEngine;

public static class DebugInfo
{
	public static void Log(string message)
	{
		Debug.Log(message);
	}
}
