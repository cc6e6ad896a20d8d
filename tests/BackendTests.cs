/*
 * Checks the game's Rest requests end to end. Each of the first three tests starts the game and
 * opens a local HTTP server whose queued answers script success, a failure reason, a 500 status or
 * silence. Until then advances game frames while the server answers on its own thread. The server
 * records every request so the tests can count attempts and compare bodies, and Popup finds the
 * network error popup that a failed request leaves in the UI. The last test instead drives pause,
 * resume, a level start and quit and compares the analytics events recorded.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Events backend (job 20) against a server on 127.0.0.1 started by the test, and analytics (job 21).
/// </summary>
public class BackendTests
{
	/// <summary>
	/// The answer body the tests use for a request that succeeds; the failure test builds its busy
	/// answer in the same shape.
	/// </summary>
	const string Success = "{\"results\":\"ok\",\"reason\":\"success\"}";

	/// <summary>
	/// Records each request as "METHOD /path body" and answers with the next queued answer
	/// ("500": that status); with none left it never answers.
	/// </summary>
	sealed class Server : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		/// <summary>
		/// Consumed one per incoming request, in arrival order, so the order of the constructor's
		/// arguments scripts the conversation.
		/// </summary>
		readonly ConcurrentQueue<string> answers;
		public readonly ConcurrentQueue<string> Got = new ConcurrentQueue<string>();

		public Server(params string[] answers)
		{
			this.answers = new ConcurrentQueue<string>(answers);
			// Binding to port 0 lets the system pick a free port, which is read back and then
			// released so the HttpListener can take it.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			listener.Prefixes.Add(address);
			listener.Start();
			// Rest.AbsoluteUri is static, so each test's server replaces the address the previous
			// test pointed Rest at.
			Rest.AbsoluteUri = new Uri(address);
			new Thread(Serve) { IsBackground = true }.Start();
		}

		void Serve()
		{
			try {
				// The loop ends only when GetContext throws after Dispose aborts the listener; the
				// empty catch swallows that.
				while (true) {
					HttpListenerContext context = listener.GetContext();
					// A GET has an empty body, so its record ends in a trailing space, as in "GET
					// /events/time ".
					string body = new StreamReader(context.Request.InputStream).ReadToEnd();
					Got.Enqueue(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + body);
					string answer;
					// With the queue empty the context is never closed, so the client keeps
					// waiting until its own timeout; the timeout test relies on this.
					if (answers.TryDequeue(out answer)) {
						byte[] bytes = Encoding.UTF8.GetBytes(answer);
						// "500" sends only that status with an empty body; any other answer is
						// written as the body with the default status.
						if (answer == "500") {
							context.Response.StatusCode = 500;
						} else {
							context.Response.OutputStream.Write(bytes, 0, bytes.Length);
						}
						context.Response.Close();
					}
				}
			} catch (Exception) {
			}
		}

		public void Dispose()
		{
			listener.Abort();
		}
	}

	// Runs frames until done or the time (real seconds) is up.
	static bool Until(Func<bool> done, double seconds = 3)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done() && watch.Elapsed.TotalSeconds < seconds) {
			Host.Frame();
			Thread.Sleep(5);
		}
		// Asks done() once more after the loop, so a condition met on the very last frame still
		// counts as success.
		return done();
	}

	static GameObject Popup()
	{
		// Gives null while no popup is open.
		return GameObject.Find("/UI Root/GenPop");
	}

	[Fact]
	public void RequestsReachTheServerAndTheAnswerReachesTheCallback()
	{
		Harness.StartGame();
		// Answers in order: the time request, the two level posts, a 500 for the first session
		// attempt, and Success for its retry.
		using (Server server = new Server("{\"time\":1500}", Success, Success, "500", Success)) {
			string got = null;
			Rest.ServerTime(answer => got = answer);
			Assert.True(Until(() => got != null));
			Assert.Equal("{\"time\":1500}", got);
			got = null;
			// Two at once, with the same data: each hears its own answer.
			Dictionary<string, object> data = new Dictionary<string, object> { { "level", "Cave1_1" } };
			string again = null;
			Rest.Request("events/level", data, answer => got = answer);
			Rest.Request("events/level", data, answer => again = answer);
			Assert.True(Until(() => got != null && again != null));
			Assert.Equal(Success, got);
			Assert.Equal(Success, again);
			// Rest sends the given data followed by guid, suid, user and proto fields in the body.
			string level = "POST /events/level {\"level\":\"Cave1_1\",\"guid\":\"YOUR_GUID\",\"suid\":\"YOUR_SUID\",\"user\":\"" + Rest.User + "\",\"proto\":\"0.0.1\"}";
			Assert.Equal(new string[] { "GET /events/time ", level, level }, server.Got);
			// A failed attempt is tried again before any error is shown.
			got = null;
			Rest.Request("events/session", null, answer => got = answer);
			Assert.True(Until(() => got != null));
			Assert.Equal(Success, got);
			// Five requests: time, two level posts, the failed session attempt and its retry.
			Assert.Equal(5, server.Got.Count);
			Assert.Null(Popup());
		}
	}

	[Fact]
	public void AFailingReasonShowsTheNetworkErrorPopupWhoseRetryResends()
	{
		Harness.StartGame();
		const string Busy = "{\"results\":\"failure\",\"reason\":\"busy\"}";
		// Busy answers the first session post and raises the popup, Success answers the retry made
		// by Yes, and the last Busy is for the request sent on the tasks screen.
		using (Server server = new Server(Busy, Success, Busy)) {
			string got = null;
			Rest.Request("events/session", null, answer => got = answer);
			Assert.True(Until(() => Popup() != null));
			Assert.Null(got);
			Assert.Contains("GenPop/Title: " + Localization.Get("STR_NETWORK_ERROR_TITLE"), Harness.Run("show"));
			Harness.Run("tap GenPop/Yes");
			Assert.True(Until(() => got != null));
			Assert.Equal(Success, got);
			string[] sent = server.Got.ToArray();
			Assert.Equal(2, sent.Length);
			// The retry sends exactly the same method, path and body.
			Assert.Equal(sent[0], sent[1]);
			Assert.Null(Popup());

			// The tasks screen is no ScreenBase: it opts out, and nothing throws.
			List<string> errors = new List<string>();
			Action<string> record = line => { if (line.StartsWith("Error")) errors.Add(line); };
			UnityEngine.Debug.Logged += record;
			Harness.Run("screen tasks");
			Rest.Request("events/session", null, answer => got = answer);
			// The result is ignored: on the tasks screen the popup never opens, so this simply
			// waits out the second before checking that no error was logged and no popup exists.
			Until(() => server.Got.Count == 3 && Popup() != null, 1);
			UnityEngine.Debug.Logged -= record;
			Assert.Empty(errors);
			Assert.Null(Popup());
		}
	}

	[Fact]
	public void AServerThatDoesNotAnswerInTimeGivesTheNetworkError()
	{
		Harness.StartGame();
		// No answers queued, so every request hangs until the client gives up.
		using (Server server = new Server()) {
			string got = null;
			Stopwatch watch = Stopwatch.StartNew();
			Rest.Request("events/session", null, answer => got = answer);
			// Three attempts of 5 s each.
			Assert.True(Until(() => Popup() != null, 20));
			// The popup cannot appear before all three 5-second attempts have run out, so just
			// under 15 seconds must have passed.
			Assert.True(watch.Elapsed.TotalSeconds > 14.9);
			// Cancel: nothing is resent and the callback hears nothing.
			Harness.Run("key Back", "frames 5");
			Assert.Null(Popup());
			Assert.Null(got);
			Assert.Equal(3, server.Got.Count);
			// Cancelling also clears the flag that marks the network error popup as shown.
			Assert.False(scVars.bNetworkErrorPopupVisible);
		}
	}

	[Fact]
	public void SessionAndLevelEventsAreRecorded()
	{
		// The recorded events are cleared first so the comparison sees only what this test
		// triggers.
		Umeng.Analytics.Events.Clear();
		Harness.StartGame();
		// The resume that the engine sends at start-up.
		Host.SendPause(false);
		Harness.Run("tap worlds/Caves/Cave1", "frames 5", "tap level/Levels/Level1", "frames 30");
		// The expected event is built from the name the intro overlay shows, whatever level that
		// is.
		string level = GameObject.Find("/UI Root/IntroOverlay/Top/LevelName").GetComponent<UILabel>().text;
		Host.SendPause(true);
		Host.SendPause(false);
		Host.SendQuit();
		// Two resumes come before the level starts, one of them from the explicit
		// SendPause(false); then the level start, the pause, the second resume and the kill on
		// quit follow.
		Assert.Equal(new string[] { "resume", "resume", "start_level:level" + level, "pause", "resume", "kill" }, Umeng.Analytics.Events);
	}
}
