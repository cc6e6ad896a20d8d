using UnityEngine;

public class StatContainer : MonoBehaviour
{
	public void SetCollection(int index, string id) { throw new System.NotImplementedException(); }
	public void RefreshLayout() { throw new System.NotImplementedException(); }
}
