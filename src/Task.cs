/*
 * Loads one task's conditions and rewards from TaskManager's XML root, or the Task text asset when
 * there is none, restoring each condition's count from PlayerPrefs capped at its target. Check
 * adds matching event amounts to open conditions, saves them and tells taskItem.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// One task of the "Task" XML: &lt;Task id name&gt; with &lt;Condition id event target/&gt; and
/// &lt;Reward id amount/&gt; children. A condition counts the events whose id is its event
/// name; its progress is kept in PlayerPrefs under the condition id.
/// </summary>
public class Task
{
	public string taskID;
	public string taskName;
	public List<TaskCondition> taskConditions = new List<TaskCondition>();
	public List<TaskReward> taskRewards = new List<TaskReward>();
	public TaskItem taskItem;

	/// <summary>
	/// Event name of each condition, at the same index as taskConditions; a missing event attribute
	/// falls back to the condition id.
	/// </summary>
	private List<string> _conditionEvents = new List<string>();

	public Task(string taskID)
	{
		this.taskID = taskID;
		this.taskName = taskID;
		XElement root = null;
		if (MonoSingletion<TaskManager>.Instance != null) {
			root = MonoSingletion<TaskManager>.Instance.rootElement;
		}
		if (root == null) {
			TextAsset asset = Resources.Load("Task") as TextAsset;
			if (asset == null) {
				Debug.Log("Task definitions not found");
				return;
			}
			root = XElement.Load(new StringReader(asset.text));
		}
		foreach (XElement element in root.Elements("Task")) {
			if ((string)element.Attribute("id") != taskID) {
				continue;
			}
			taskName = (string)element.Attribute("name") ?? taskID;
			foreach (XElement condition in element.Elements("Condition")) {
				string id = (string)condition.Attribute("id");
				// A missing target means 1; a saved count of 5 against target 3 loads as 3.
				int target = (int?)condition.Attribute("target") ?? 1;
				TaskCondition taskCondition = new TaskCondition(id, Mathf.Min(PlayerPrefs.GetInt(id, 0), target), target);
				taskCondition.isFinish = taskCondition.nowAmount >= target;
				taskConditions.Add(taskCondition);
				_conditionEvents.Add((string)condition.Attribute("event") ?? id);
			}
			foreach (XElement reward in element.Elements("Reward")) {
				taskRewards.Add(new TaskReward((string)reward.Attribute("id"), (int?)reward.Attribute("amount") ?? 1));
			}
			// Only the first Task with a matching id is read.
			return;
		}
		Debug.Log("Unknown task: " + taskID);
	}

	public void Check(TaskEventArgs e)
	{
		// An event without a task id reaches every task; one with an id only its own.
		if (!string.IsNullOrEmpty(e.taskID) && e.taskID != taskID) {
			return;
		}
		for (int i = 0; i < taskConditions.Count; i++) {
			TaskCondition condition = taskConditions[i];
			if (condition.isFinish || _conditionEvents[i] != e.id) {
				continue;
			}
			// Counts stop at the target: 2 of 3 plus an amount of 4 gives 3, finished.
			condition.nowAmount = Mathf.Min(condition.nowAmount + e.amount, condition.targetAmount);
			condition.isFinish = condition.nowAmount >= condition.targetAmount;
			PlayerPrefs.SetInt(condition.id, condition.nowAmount);
			PlayerPrefs.Save();
			if (taskItem != null) {
				taskItem.Modify(condition.id, condition.nowAmount);
			}
		}
	}
}
