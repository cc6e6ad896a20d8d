/*
 * Turns whichever of four on-screen direction buttons is current into a direction vector.
 * ProcessUpdate reports any non-zero direction to the Controller singleton, and Reset clears all
 * four highlights.
 */
using UnityEngine;

public sealed class Dpad : MonoBehaviour
{
	public ButtonDpad Left;
	public ButtonDpad Right;
	public ButtonDpad Up;
	public ButtonDpad Down;

	void Start ()
	{
	}

	void Update ()
	{
	}

	public void Reset()
	{
		Left.UnHighlight();
		Right.UnHighlight();
		Up.UnHighlight();
		Down.UnHighlight();
	}

	public Vector2 ProcessUpdate()
	{
		// Only one direction is returned, checked in the order Up, Down, Left, Right, so with Up
		// and Left both current the result is (0, 1).
		Vector2 direction = Vector2.zero;
		if (Up.IsCurrent()) {
			direction = Vector2.up;
		} else if (Down.IsCurrent()) {
			direction = -Vector2.up;
		} else if (Left.IsCurrent()) {
			direction = -Vector2.right;
		} else if (Right.IsCurrent()) {
			direction = Vector2.right;
		}

		if (direction != Vector2.zero) {
			Controller.GetInstance().SetDPad(direction, true);
		}
		return direction;
	}
}
