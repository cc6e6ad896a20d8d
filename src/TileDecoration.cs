using UnityEngine;

public class TileDecoration : MonoBehaviour
{
	public void InitializeGridPosition(IntVector2 pos) { throw new System.NotImplementedException(); }
	public static void DestroyAll() { throw new System.NotImplementedException(); }
}
