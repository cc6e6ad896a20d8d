// Stand-in for the NGUI UI toolkit's texture widget: keeps the texture, draws nothing.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}
