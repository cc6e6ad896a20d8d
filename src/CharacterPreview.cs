using UnityEngine;

/// <summary>
/// One hero's panel on the hero screen: portrait, lock, selected and current marks. A tap shows
/// the hero; a tap on the hero already shown selects or buys it.
/// </summary>
public class CharacterPreview : MonoBehaviour
{
	public UISprite Portrait;
	public GameObject Lock;
	public GameObject Selected;
	public GameObject Current;
	public GameObject Limited;

	private int _index;
	private ScreenCharacter _parent;

	public void SetInfo(int index, string preview, bool selected, bool locked, bool limitedTime)
	{
		_index = index;
		Portrait.spriteName = preview;
		Lock.SetActive(locked);
		Limited.SetActive(limitedTime);
		SetSelected(selected);
	}

	public void SetParent(ScreenCharacter parent)
	{
		_parent = parent;
	}

	public void SetSelected(bool selected)
	{
		Selected.SetActive(selected);
	}

	public void SetCurrent(bool current)
	{
		Current.SetActive(current);
	}

	void OnClick()
	{
		if (Current.activeSelf) {
			_parent.SendMessage("OnCharacterClick");
		} else {
			_parent.ShowCharacter(_index);
		}
	}
}
