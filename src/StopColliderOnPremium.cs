/*
 * Makes Unity add a BoxCollider to its object; Start does nothing.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]

public sealed class StopColliderOnPremium : MonoBehaviour {
	
	void Start () {
	}
	
}
