// Stand-in for the NGUI UI toolkit's widget base: keeps colour, alpha and size, draws nothing.
using UnityEngine;

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = new Color(1f, 1f, 1f, 1f);
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int width { get { return mWidth; } set { mWidth = value < 2 ? 2 : value; } }
	public int height { get { return mHeight; } set { mHeight = value < 2 ? 2 : value; } }
}
