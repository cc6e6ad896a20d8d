// Stand-in for the Umeng analytics SDK: records the events it is given and prints them when logging is on.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
	public class Analytics
	{
		// Every call, in order: "start:<appKey>:<channel>", "resume", "pause", "kill", "start_level:<level>", "finish_level:<level>", "fail_level:<level>".
		public static List<string> Events = new List<string>();

		static bool logEnabled;

		public static string AppKey { get; private set; } = "";
		public static string ChannelId { get; private set; } = "";

		protected Analytics() { }

		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
			AppKey = appKey ?? "";
			ChannelId = channelId ?? "";
			Record("start:" + AppKey + ":" + ChannelId);
		}

		public static void SetLogEnabled(bool value) { logEnabled = value; }

		public static void onResume(string appKey, string channelId) { Record("resume"); }
		public static void onPause() { Record("pause"); }
		public static void onKillProcess() { Record("kill"); }

		protected static void Record(string e)
		{
			Events.Add(e);
			if (logEnabled) Debug.Log("Analytics: " + e);
		}
	}
}
