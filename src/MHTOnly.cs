/*
 * Turns its game object on or off at Start, following ShowWidgetOther.
 */
using UnityEngine;

public class MHTOnly : MonoBehaviour {
	
	public bool ShowWidgetOther = false;
	public bool ShowWidgetMHT = true;
	
	void Start () 
	{
		this.gameObject.SetActive(ShowWidgetOther);
	}
}
