/*
 * Behaviour holding a taskPanel reference, with an OnGUI that draws nothing.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
	public GameObject taskPanel;

	private void OnGUI()
	{
	}
}
