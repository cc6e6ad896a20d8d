/// <summary>
/// Pairs a reward id with an amount; TaskItem shows the amount and maps the id to an icon.
/// </summary>
public class TaskReward
{
	public string id;

	public int amount;

	public TaskReward(string id, int amount)
	{
		this.id = id;
		this.amount = amount;
	}
}
