using System.Collections;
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
			// Its close button and Back leave the popup instead of moving the screen back.
			_store.transform.Find("Back").GetComponent<GenericButton>().FunctionName = "ActionBuyExit";
			StartCoroutine(RouteBackToExit(_store.GetComponent<GoldStore>()));
		}
		_store.SetActive(true);
		InputCtrl.PushWindowFocus(_store.transform);
	}

	// The store subscribes Back to its ActionBack in Start, before its first frame.
	private IEnumerator RouteBackToExit(GoldStore store)
	{
		yield return null;
		InputCtrl.backPressedEvent -= store.ActionBack;
		InputCtrl.backPressedEvent += store.ActionBuyExit;
	}
}
