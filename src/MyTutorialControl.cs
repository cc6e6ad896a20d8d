/*
 * Shows the tutorial tip for step TilePlayer.teachIndex, taken from a '|'-separated text resource.
 * Using it sets that step's ScreenHUD flag, then restores Time.timeScale to 1 and destroys the
 * object.
 */
using UnityEngine;

public class MyTutorialControl : MonoBehaviour
{
		public UILabel tipsLabel;
	
		string teachStr; 
		string[] teachText; 

	void Awake ()
	{
		TextAsset Te = (TextAsset)Resources.Load ("teachLog");
		teachStr = Te.ToString();
		// Segments are indexed by teachIndex in Start, so text "a|b|c" with teachIndex 1 shows
		// "b".
		teachText = teachStr.Split('|');
	}
	void Start ()
	{
		tipsLabel.text  = teachText[TilePlayer.teachIndex];

	}
	
	void Update ()
	{
	
	}

	public void UseProps ()
	{
		switch (TilePlayer.teachIndex) {
		case 1:
			ScreenHUD.isZhaYao = true;
			
			break;
		case 2:
			ScreenHUD.isShuangBei = true;
			break;
		case 3:
			ScreenHUD.isBingDong = true;
			break;
		case 4:
			ScreenHUD.isShuangBei = true;
			break;
		}
		CloseMyTutorial ();
	}

	public void CloseMyTutorial ()
	{
		Time.timeScale = 1;
		if (this.gameObject != null) {
			Destroy (this.gameObject);
		}
	}
}
