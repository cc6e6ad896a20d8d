/*
 * Holds one task goal: a counter id, its current and target amounts, and an isFinish flag that the
 * constructor leaves false.
 */
using UnityEngine;

public class TaskCondition
{
	public string id;

	public int nowAmount;

	public int targetAmount;

	public bool isFinish;

	public TaskCondition(string id, int nowAmount, int targetAmount)
	{
		this.id = id;
		this.nowAmount = nowAmount;
		this.targetAmount = targetAmount;
	}
}
