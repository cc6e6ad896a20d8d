// Stand-in for the NGUI UI toolkit's scroll view: holds its scroll bars; the position is their value.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public UIProgressBar horizontalScrollBar;

	// Scrolls back to the start.
	public void ResetPosition()
	{
		if (horizontalScrollBar != null) horizontalScrollBar.value = 0f;
	}

	// Nothing is drawn, so there is no content to move to the bars' values.
	public void UpdatePosition()
	{
	}
}
