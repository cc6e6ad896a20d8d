/*
 * Singleton relay: Check raises checkEvent, and TaskManager.Start subscribes its CheckTask to that
 * event.
 */
using System;
using UnityEngine;

public class MesManager : MonoSingletion<MesManager>
{
	public event EventHandler<TaskEventArgs> checkEvent;

	public void Check(TaskEventArgs e)
	{
		// Handlers run at once on the caller's thread, in the order they were added.
		this.checkEvent(this, e);
	}
}
