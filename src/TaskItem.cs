/*
 * Drives one row of the task list UI. Init and Init1 both look the task up in TaskManager's
 * dictionary, link the task back to this row, and fill the name, progress and reward labels and
 * the icon. Init1 also reads progress from PlayerPrefs and picks which button to show. Modify
 * refreshes the progress label and stores the count that Init1 reads back. Reward asks TaskManager
 * to grant the rewards and swaps the claim button for button3.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskItem : MonoBehaviour
{
	public GameObject _task;

	public Task task;

	public UILabel taskName;

	public UILabel caption;

	public UILabel caption1;

	public UISprite showSp;

	public GameObject button1;

	public GameObject button2;

	public GameObject button3;

	public List<TaskItemProcess> processText = new List<TaskItemProcess>();

	public List<TaskItemReward> rewardText = new List<TaskItemReward>();

	public void Init(TaskEventArgs e)
	{
		// The dictionary indexer throws KeyNotFoundException if TaskManager has not registered
		// this id yet.
		task = MonoSingletion<TaskManager>.Instance.dictionary[e.taskID];
		Debug.Log(e.taskID);
		// Stores this row on the task, so code that holds the task can reach its UI.
		task.taskItem = this;
		// Only the first condition is shown, as name(now/target); 3 of 10 gives "Name(3/10)".
		taskName.text = task.taskName + "(" + task.taskConditions[0].nowAmount + "/" + task.taskConditions[0].targetAmount + ")";
		caption.text = "X" + task.taskRewards[0].amount;
		// The id must have four characters before its number: "Task5" yields "5" and num 5. A
		// shorter id throws in Substring, and a non-numeric tail throws in int.Parse.
		string s = e.taskID.Substring(4);
		int num = int.Parse(s);
		// Ids above 4 show a second reward amount in caption1; for ids 1 to 4, caption1 keeps its
		// prefab text.
		if (num > 4)
		{
			caption1.text = "X" + task.taskRewards[1].amount;
		}
		// Maps the first reward's id to an icon; any other id leaves the sprite unchanged.
		switch (task.taskRewards[0].id)
		{
		case "Score X2":
			showSp.gameObject.GetComponent<UISprite>().spriteName = "power-up_x2";
			Debug.Log(task.taskRewards[0].id);
			break;
		case "Freeze":
			showSp.gameObject.GetComponent<UISprite>().spriteName = "power-up_freeze";
			Debug.Log(task.taskRewards[0].id);
			break;
		case "Dynamite":
			showSp.gameObject.GetComponent<UISprite>().spriteName = "power-up_dynamite";
			Debug.Log(task.taskRewards[0].id);
			break;
		case "Spyglass":
			showSp.gameObject.GetComponent<UISprite>().spriteName = "icn_look_around";
			Debug.Log(task.taskRewards[0].id);
			break;
		}
	}

	public void Init1(TaskEventArgs e)
	{
		task = MonoSingletion<TaskManager>.Instance.dictionary[e.taskID];
		Debug.Log(e.taskID);
		task.taskItem = this;
		// Progress is read from PlayerPrefs under the first condition's id, which Modify writes; a
		// missing key reads as 0.
		int @int = PlayerPrefs.GetInt(task.taskConditions[0].id.ToString());
		taskName.text = task.taskName + "(" + @int + "/" + task.taskConditions[0].targetAmount + ")";
		// Once the target is reached, a stored 1 under the task id (written by
		// TaskManager.GetReward) shows button3, and anything else shows the claim button, button2.
		// Below the target, the buttons keep their prefab state.
		if (@int >= task.taskConditions[0].targetAmount)
		{
			Debug.Log(task.taskID.ToString());
			if (PlayerPrefs.GetInt(task.taskID.ToString()) == 1)
			{
				button1.SetActive(false);
				button3.SetActive(true);
			}
			else
			{
				button1.SetActive(false);
				button2.SetActive(true);
			}
		}
		caption.text = "X" + task.taskRewards[0].amount;
		// Parses the id the same way as Init, with the same limits.
		string s = e.taskID.Substring(4);
		int num = int.Parse(s);
		if (num > 4)
		{
			caption1.text = "X" + task.taskRewards[1].amount;
		}
		switch (task.taskRewards[0].id)
		{
		case "Score X2":
			showSp.gameObject.GetComponent<UISprite>().spriteName = "power-up_x2";
			break;
		case "Freeze":
			showSp.gameObject.GetComponent<UISprite>().spriteName = "power-up_freeze";
			break;
		case "Dynamite":
			showSp.gameObject.GetComponent<UISprite>().spriteName = "power-up_dynamite";
			break;
		case "Spyglass":
			showSp.gameObject.GetComponent<UISprite>().spriteName = "icn_look_around";
			break;
		}
	}

	/// <summary>
	/// Updates the label only when id matches the first condition, but always saves amount under
	/// id. Init1 reads that value back later.
	/// </summary>
	public void Modify(string id, int amount)
	{
		Debug.Log(id + amount);
		if (task.taskConditions[0].id == id)
		{
			taskName.text = task.taskName + "(" + amount + "/" + task.taskConditions[0].targetAmount + ")";
		}
		PlayerPrefs.SetInt(id, amount);
	}

	public void Finish(bool isFinish)
	{
	}

	/// <summary>
	/// TaskManager grants the items and stores the claimed flag; this row then swaps button2 for
	/// button3 to match what Init1 shows later.
	/// </summary>
	public void Reward()
	{
		TaskEventArgs taskEventArgs = new TaskEventArgs();
		taskEventArgs.taskID = task.taskID;
		MonoSingletion<TaskManager>.Instance.GetReward(taskEventArgs);
		button2.SetActive(false);
		button3.SetActive(true);
		Debug.Log("saszoule" + task.taskID);
	}

	public void Cancel()
	{
	}

	public void GetTask()
	{
		Debug.Log(task.taskID);
		// Accepts the task; the claim button shows only once its target is reached.
		MonoSingletion<TaskManager>.Instance.GetTask(task.taskID.ToString());
		button2.SetActive(task.taskConditions[0].isFinish);
	}
}
