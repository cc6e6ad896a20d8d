/*
 * Starts Umeng analytics with a fixed app key and channel and turns its logging on, then draws two
 * buttons that report a level's start and finish to it.
 */
using UnityEngine;
using Umeng;

public class Example : MonoBehaviour
{
	private void Start()
	{
		Analytics.StartWithAppKeyAndChannelId("app key", "App Store");
		Analytics.SetLogEnabled(true);
	}

	private void OnGUI()
	{
		if (GUI.Button(new Rect(150f, 100f, 500f, 100f), "StartLevel"))
		{
			GA.StartLevel("your level name");
		}
		if (GUI.Button(new Rect(150f, 300f, 500f, 100f), "FinishLevel"))
		{
			GA.FinishLevel("your level name");
		}
	}
}
