/*
 * Shows itself at a given point, then after lifetime seconds hides and runs Callback once.
 */
using UnityEngine;

public class TokenBubble : MonoBehaviour
{
	public System.Action Callback;
	public float lifetime = 1f;
	float _age;

	public void SetPosition(Vector3 pos)
	{
		transform.position = pos;
		_age = 0f;
		gameObject.SetActive(true);
	}

	void Update()
	{
		_age += Time.deltaTime;
		if (_age >= lifetime) {
			gameObject.SetActive(false);
			// Cleared before calling, so the callback can set another.
			System.Action callback = Callback;
			Callback = null;
			if (callback != null) {
				callback();
			}
		}
	}
}
