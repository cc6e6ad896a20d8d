/*
 * Destroys its own game object as soon as Start runs.
 */
using UnityEngine;

public class scSimulateNetFail : MonoBehaviour 
{
	public GameObject goIndicatorIcon;
	
	void Start () 
	{
		Destroy (this.gameObject);
	}
}
