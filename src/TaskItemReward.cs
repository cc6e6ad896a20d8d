using UnityEngine;

/// <summary>
/// Labels for one reward row: item id and amount.
/// </summary>
public class TaskItemReward : MonoBehaviour
{
	public UILabel id;

	public UILabel amount;
}
