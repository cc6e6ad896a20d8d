using System.Collections.Generic;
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

	private void Start()
	{
	}
}
