using UnityEngine;
using System.Collections;

public sealed class Preload : MonoBehaviour
{
	public GameObject goWatermark;
	public GameObject goCopyright;
	public GameObject goLoading;

	// Use this for initialization
	IEnumerator Start () 
	{
		goCopyright.SetActive(true);
		goLoading.SetActive(false);
		// Restores normal time scale in case an earlier scene left it paused.
		Time.timeScale = 1f;
		StartCoroutine(WaitABit());
		
		// Preload assets you want to display when the next level is loaded
		AsyncOperation async = Application.LoadLevelAsync("BD_MainScene");
		yield return async;
    }
    
	IEnumerator WaitABit() 
	{
		yield return new WaitForSeconds(2f);
		
		goCopyright.SetActive(false);
		goLoading.SetActive(true);
	}
}
