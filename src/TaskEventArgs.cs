/*
 * Event payload naming a task, a counter or reward id, and an amount.
 */
using System;

public class TaskEventArgs : EventArgs
{
	public string taskID;

	public string id;

	public int amount;
}
