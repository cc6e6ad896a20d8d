using UnityEngine;

/// <summary>
/// The slide hint of a tutorial: one arrow turned the way to slide; none for Vector2.zero.
/// </summary>
public class TutorialSlideOverlay : MonoBehaviour
{
	public UISprite Arrow;

	public void SetDirection(Vector2 dir)
	{
		Arrow.gameObject.SetActive(dir != Vector2.zero);
		Arrow.transform.localEulerAngles = new Vector3(0f, 0f, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
