// Stand-in for the Android payment and advert bridge: refuses every payment, grants nothing and shows no advert.
using System.Collections.Generic;
using UnityEngine;

public class AndroidManager
{
	// Payment route; empty, so scVars.UIChoose opens the pay panel.
	public static string UIControl = "";

	// Every pay item asked for, in order.
	public static List<int> Requests = new List<int>();

	static AndroidManager instance;

	public static AndroidManager GetInstance()
	{
		if (instance == null) instance = new AndroidManager();
		return instance;
	}

	public void ShowAD()
	{
		Debug.Log("AndroidManager: no advert shown");
	}

	public void GetJavaFunc(int index) { Refuse(index); }

	public void GetJavaFunc_4399(int index) { Refuse(index); }

	// Nothing is charged, granted or called back.
	static void Refuse(int index)
	{
		Requests.Add(index);
		Debug.Log("AndroidManager: payment refused for item " + index);
	}
}
