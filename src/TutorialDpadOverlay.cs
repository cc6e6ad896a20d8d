/*
 * Shows at most one of four arrow sprites to match a direction, and Show and Hide toggle the whole
 * overlay.
 */
using UnityEngine;

public sealed class TutorialDpadOverlay : MonoBehaviour
{
	public UISprite Up, Down, Left, Right;
	
	private void Awake()
	{
		SetDirection(Vector2.zero);
	}
	
	private void Start()
	{
	}
	
	public void SetDirection(Vector2 direction)
	{
		// These are exact vector comparisons: only the four unit directions light an arrow, and
		// zero, a diagonal or a scaled vector hides all four, as in Awake.
		Up.enabled = (direction == Vector2.up);
		Down.enabled = (direction == -Vector2.up);
		Right.enabled = (direction == Vector2.right);
		Left.enabled = (direction == -Vector2.right);
		Up.gameObject.SetActive(direction == Vector2.up);
		Down.gameObject.SetActive(direction == -Vector2.up);
		Right.gameObject.SetActive(direction == Vector2.right);
		Left.gameObject.SetActive(direction == -Vector2.right);
	}
	
	public void Show ()
	{
		gameObject.SetActive(true);
	}
	
	public void Hide ()
	{
		gameObject.SetActive(false);
	}
}
