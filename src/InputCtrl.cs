using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Buttons and axes as the game reads them. Poll must run once a frame after the behaviours'
/// Update: it raises backPressedEvent for the Back/Cancel button or the escape key and then
/// forgets this frame's consumed buttons.
/// </summary>
public static class InputCtrl
{
	public delegate void BackPressedDelegate();

	public static event BackPressedDelegate backPressedEvent;

	private static List<Transform> _windows = new List<Transform>();
	private static HashSet<string> _consumed = new HashSet<string>();
	private static bool _tutorialActive;
	private static bool _focused = true;
	private static bool _paused;

	public static void Poll()
	{
		if (GetButtonDown("Back") || GetButtonDown("Cancel") || (Accepting() && !_consumed.Contains("Back") && Input.GetKeyDown(KeyCode.Escape))) {
			RaiseBackPressed();
		}
		_consumed.Clear();
	}

	/// <summary>
	/// Back goes to one handler: the latest subscribed one whose object is alive, active and,
	/// while a window has focus, inside that window.
	/// </summary>
	private static void RaiseBackPressed()
	{
		if (backPressedEvent == null) {
			return;
		}
		Transform window = TopWindow();
		Delegate[] handlers = backPressedEvent.GetInvocationList();
		for (int i = handlers.Length - 1; i >= 0; i--) {
			object owner = handlers[i].Target;
			Component target = owner as Component;
			if (owner is Component && (target == null || !target.gameObject.activeInHierarchy)) {
				continue;
			}
			if (window != null && (target == null || !target.transform.IsChildOf(window))) {
				continue;
			}
			((BackPressedDelegate)handlers[i])();
			return;
		}
	}

	private static Transform TopWindow()
	{
		_windows.RemoveAll(w => w == null);
		return _windows.Count > 0 ? _windows[_windows.Count - 1] : null;
	}

	public static void PushWindowFocus(Transform window)
	{
		_windows.Remove(window);
		_windows.Add(window);
	}

	public static void PopWindowFocus(Transform window)
	{
		_windows.Remove(window);
	}

	public static bool IsJoystickConnected()
	{
		return Input.GetJoystickNames().Length > 0;
	}

	private static bool Accepting()
	{
		return _focused && !_paused;
	}

	public static bool GetButtonDown(string button)
	{
		return Accepting() && !_consumed.Contains(button) && Input.GetButtonDown(button);
	}

	public static float GetAxis(string axis)
	{
		return Accepting() ? Input.GetAxis(axis) : 0f;
	}

	public static void Consume(string button)
	{
		_consumed.Add(button);
	}

	public static void TutorialIsActive()
	{
		_tutorialActive = true;
	}

	public static void TutorialIsInactive()
	{
		_tutorialActive = false;
	}

	public static void BDApplicationFocus(bool focus)
	{
		_focused = focus;
	}

	public static void BDApplicationPause(bool pause)
	{
		_paused = pause;
	}
}
