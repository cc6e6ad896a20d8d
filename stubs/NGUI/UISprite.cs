// Stand-in for the NGUI UI toolkit's sprite widget: keeps the sprite name, draws nothing.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}
