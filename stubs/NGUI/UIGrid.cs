// Stand-in for the NGUI UI toolkit's grid: places its active children in rows of cells, draws nothing.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	// Children per row; 0 puts every child in one row.
	public int maxPerLine;
	public bool repositionNow;

	void Start() { Reposition(); }

	void Update()
	{
		if (repositionNow) Reposition();
	}

	public void Reposition()
	{
		repositionNow = false;
		int n = 0;
		for (int i = 0; i < transform.childCount; i++) {
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			int x = maxPerLine > 0 ? n % maxPerLine : n;
			int y = maxPerLine > 0 ? n / maxPerLine : 0;
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
			n++;
		}
	}
}
