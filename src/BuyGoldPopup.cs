using UnityEngine;

/// <summary>
/// Shows the gold store beneath this object, so that the store's closed and cancelled messages
/// (sent upwards) reach the owner above it.
/// </summary>
public class BuyGoldPopup : MonoBehaviour
{
	private GameObject _store;

	public void ShowBuyGoldPopup()
	{
		if (_store == null) {
			_store = NGUITools.AddChild(gameObject, (GameObject)Resources.Load("UI/Screens/goldstore", typeof(GameObject)));
			// Its close button leaves the popup instead of moving the screen back.
			_store.transform.Find("Back").GetComponent<GenericButton>().FunctionName = "ActionBuyExit";
		}
		_store.SetActive(true);
		InputCtrl.PushWindowFocus(_store.transform);
	}
}
