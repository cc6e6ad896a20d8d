// Stand-in for the NGUI UI toolkit's label widget: keeps its state, draws nothing.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Color mEffectColor = new Color(0f, 0f, 0f, 1f);

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
}
