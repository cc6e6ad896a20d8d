using UnityEngine;

public class ButtonDpad : MonoBehaviour
{
	public bool IsCurrent() { throw new System.NotImplementedException(); }
	public void UnHighlight() { throw new System.NotImplementedException(); }
}
