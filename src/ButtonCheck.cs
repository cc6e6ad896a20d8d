using UnityEngine;

public class ButtonCheck : MonoBehaviour
{
	public void Check() { throw new System.NotImplementedException(); }
	public void Uncheck() { throw new System.NotImplementedException(); }
}
