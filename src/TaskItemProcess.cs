using UnityEngine;

/// <summary>
/// Labels for one condition row: id, current amount and target.
/// </summary>
public class TaskItemProcess : MonoBehaviour
{
	public UILabel id;

	public UILabel now;

	public UILabel target;
}
