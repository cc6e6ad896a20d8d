using UnityEngine;

public class TutorialSlideOverlay : MonoBehaviour
{
	public void SetDirection(Vector2 dir) { throw new System.NotImplementedException(); }
	public void Show() { throw new System.NotImplementedException(); }
	public void Hide() { throw new System.NotImplementedException(); }
}
