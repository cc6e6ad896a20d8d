// Stand-in for the NGUI UI toolkit's helper functions: adding child objects.
using UnityEngine;

public static class NGUITools
{
	// A copy of the prefab under the parent, keeping the prefab's local position, rotation and scale and taking the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null) Attach(parent, go, prefab.transform);
		return go;
	}

	static void Attach(GameObject parent, GameObject go, Transform source)
	{
		Transform t = go.transform;
		Vector3 pos = source != null ? source.localPosition : Vector3.zero;
		Quaternion rot = source != null ? source.localRotation : Quaternion.identity;
		Vector3 scale = source != null ? source.localScale : Vector3.one;
		t.parent = parent.transform;
		t.localPosition = pos;
		t.localRotation = rot;
		t.localScale = scale;
		go.layer = parent.layer;
	}
}
