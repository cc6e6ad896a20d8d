/*
 * Shows points at a position and hides after lifetime seconds; SetScore restarts the timer.
 */
using UnityEngine;

public class PointsBubble : MonoBehaviour
{
	public UILabel Label;
	public float lifetime = 1f;
	float _age;

	public void SetScore(int score, int bonus, int maxBonus, int multiplier, Vector3 pos)
	{
		if (Label == null) {
			Label = GetComponentInChildren<UILabel>();
		}
		// Score 50, multiplier 2 and bonus 10 show 110.
		Label.text = (score * multiplier + bonus).ToString();
		transform.position = pos;
		_age = 0f;
		gameObject.SetActive(true);
	}

	void Update()
	{
		_age += Time.deltaTime;
		if (_age >= lifetime) {
			gameObject.SetActive(false);
		}
	}
}
