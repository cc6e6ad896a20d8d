using UnityEngine;

public class CharacterPreview : MonoBehaviour
{
	public void SetInfo(int index, string preview, bool selected, bool locked, bool limitedTime) { throw new System.NotImplementedException(); }
	public void SetParent(ScreenCharacter parent) { throw new System.NotImplementedException(); }
	public void SetSelected(bool selected) { throw new System.NotImplementedException(); }
	public void SetCurrent(bool current) { throw new System.NotImplementedException(); }
}
