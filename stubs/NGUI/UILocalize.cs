// Stand-in for the NGUI UI toolkit's localize component: sets the label on its object to the key's text.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	// An empty key takes the label's text as the key.
	public string key;

	void Start() { OnLocalize(); }

	void OnLocalize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null) return;
		if (string.IsNullOrEmpty(key)) key = label.text;
		if (!string.IsNullOrEmpty(key)) label.text = Localization.Get(key);
	}
}
