/*
 * Loads the Task XML text asset from Resources and registers one Task per Task element, keyed by
 * its id. CheckTask is subscribed to MesManager.checkEvent, so each reported event is passed to
 * every task's Check. GetReward stores 1 under the task id as a claimed flag and adds fixed items
 * to the Inventory found at the scene root. It then broadcasts OnUpdateInventory. TaskPanel and
 * TaskItem read rootElement and dictionary, so they rely on Start having run first.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using UnityEngine;

public class TaskManager : MonoSingletion<TaskManager>
{
	/// <summary>
	/// One Task per id; GetTask adds each id once, so later calls keep the first Task.
	/// </summary>
	public Dictionary<string, Task> dictionary = new Dictionary<string, Task>();

	/// <summary>
	/// Parsed root of the Task asset; TaskPanel walks its Task elements to build its rows.
	/// </summary>
	public XElement rootElement;

	private string path;

	private static Dictionary<string, int> ht;

	private void Start()
	{
		// Resources.Load returns null when no text asset named Task exists, and asset.text then
		// throws.
		TextAsset asset = Resources.Load("Task") as TextAsset;
		XmlReader reader = XmlReader.Create(new StringReader(asset.text));
		rootElement = XElement.Load(reader);
		// Every task of the file is accepted from the start, so progress counts before the task
		// screen is first opened.
		foreach (XElement element in rootElement.Elements("Task"))
		{
			GetTask((string)element.Attribute("id"));
		}
		// Start runs once, so CheckTask is added once; from here on each MesManager.Check call
		// reaches every task.
		MonoSingletion<MesManager>.Instance.checkEvent += CheckTask;
	}

	/// <summary>
	/// An id already present is ignored, so Start and TaskPanel can both call this for the same
	/// ids.
	/// </summary>
	public void GetTask(string taskID)
	{
		if (!dictionary.ContainsKey(taskID))
		{
			Task task = new Task(taskID);
			dictionary.Add(taskID, task);
			TaskEventArgs e = new TaskEventArgs();
			e.taskID = taskID;
		}
	}

	public void CheckTask(object sender, TaskEventArgs e)
	{
		// Forwards the same event to every registered task's Check.
		foreach (KeyValuePair<string, Task> item in dictionary)
		{
			item.Value.Check(e);
		}
	}

	public void FinishTask(TaskEventArgs e)
	{
	}

	public void GetReward(TaskEventArgs e)
	{
		// Find looks for an object named Inventory at the hierarchy root; if there is none, it
		// returns null and GetComponent throws.
		Inventory component = GameObject.Find("/Inventory").GetComponent<Inventory>();
		if (dictionary.ContainsKey(e.taskID))
		{
			Task task = dictionary[e.taskID];
			for (int i = 0; i < task.taskRewards.Count; i++)
			{
				TaskEventArgs taskEventArgs = new TaskEventArgs();
				taskEventArgs.id = task.taskRewards[i].id;
				taskEventArgs.amount = task.taskRewards[i].amount;
				taskEventArgs.taskID = e.taskID;
			}
			// This flag is what TaskItem.Init1 reads to show button3 instead of the claim button.
			PlayerPrefs.SetInt(e.taskID, 1);
		}
		Debug.Log(e.taskID);
		// The items granted depend only on the id, not on the task's reward list. For example,
		// Task5 to Task8 each add 5 Premium and 1 Token_Reward, while Task9 to Task12 add 10 and
		// 2. An unknown id adds nothing, and this switch runs even for ids missing from
		// dictionary.
		switch (e.taskID)
		{
		case "Task1":
			component.AddItem(TileId.Score2x, 1);
			Debug.Log(component.GetItemCount(TileId.Score2x));
			break;
		case "Task2":
			component.AddItem(TileId.StopTime, 1);
			break;
		case "Task3":
			component.AddItem(TileId.Dynamite, 1);
			break;
		case "Task4":
			component.AddItem(TileId.FreeFloat, 1);
			break;
		case "Task5":
			component.AddItem(TileId.Premium, 5);
			component.AddItem(TileId.Token_Reward, 1);
			break;
		case "Task6":
			component.AddItem(TileId.Premium, 5);
			component.AddItem(TileId.Token_Reward, 1);
			break;
		case "Task7":
			component.AddItem(TileId.Premium, 5);
			component.AddItem(TileId.Token_Reward, 1);
			break;
		case "Task8":
			component.AddItem(TileId.Premium, 5);
			component.AddItem(TileId.Token_Reward, 1);
			break;
		case "Task9":
			component.AddItem(TileId.Premium, 10);
			component.AddItem(TileId.Token_Reward, 2);
			break;
		case "Task10":
			component.AddItem(TileId.Premium, 10);
			component.AddItem(TileId.Token_Reward, 2);
			break;
		case "Task11":
			component.AddItem(TileId.Premium, 10);
			component.AddItem(TileId.Token_Reward, 2);
			break;
		case "Task12":
			component.AddItem(TileId.Premium, 10);
			component.AddItem(TileId.Token_Reward, 2);
			break;
		}
		// Sends OnUpdateInventory through every NGUI root so inventory displays refresh.
		UIRoot.Broadcast("OnUpdateInventory");
	}
}
