/*
 * Declares an empty component with only a public parameterless constructor.
 */
using UnityEngine;

public sealed class EditorController : MonoBehaviour {
	public EditorController() {}
}
