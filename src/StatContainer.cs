using UnityEngine;

/// <summary>
/// Collection progress of locked heroes: each slot shows the unlock charm's icon and
/// "collected/required".
/// </summary>
public class StatContainer : MonoBehaviour
{
	public GameObject[] Slots = new GameObject[0];

	public void SetCollection(int index, string id)
	{
		string file;
		int required;
		int collected;
		GachaManager.GetInstance().IsRewardUnlocked(id, out file, out required, out collected);
		GameObject slot = Slots[index];
		slot.SetActive(true);
		slot.transform.Find("Icon").GetComponent<UISprite>().spriteName = file;
		slot.transform.Find("Count").GetComponent<UILabel>().text = collected + "/" + required;
	}

	public void RefreshLayout()
	{
		GetComponent<UIGrid>().Reposition();
	}
}
