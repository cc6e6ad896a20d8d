using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

public class TaskPanel : MonoSingletion<TaskPanel>
{
	public GameObject content;

	public Vector2 contentSize;

	public GameObject item;

	public float itemHeight;

	public Vector3 itemLocalPos;

	/// <summary>
	/// Holds TaskItem rows by string key and starts empty.
	/// </summary>
	public Dictionary<string, TaskItem> dictionary = new Dictionary<string, TaskItem>();

	/// <summary>
	/// One row per task of the Task file, in file order, each itemHeight below the one before;
	/// contentSize grows to hold them.
	/// </summary>
	private void Start()
	{
		TaskManager manager = MonoSingletion<TaskManager>.Instance;
		int count = 0;
		foreach (XElement element in manager.rootElement.Elements("Task"))
		{
			string id = (string)element.Attribute("id");
			manager.GetTask(id);
			GameObject row = NGUITools.AddChild(content, item);
			row.name = id;
			row.transform.localPosition = itemLocalPos + Vector3.down * (itemHeight * count);
			TaskItem taskItem = row.GetComponent<TaskItem>();
			dictionary[id] = taskItem;
			TaskEventArgs e = new TaskEventArgs();
			e.taskID = id;
			taskItem.Init1(e);
			count++;
		}
		contentSize.y = itemHeight * count;
	}
}
