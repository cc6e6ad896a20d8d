/*
 * Sends one HTTP request through Unity's WWW in a coroutine, polling each frame until it finishes
 * or a five-second deadline passes. Send sets the deadline and starts the coroutine. On failure
 * the coroutine calls Send again, so each retry gets a fresh deadline and shares the attempt
 * counter. Callback receives the response text, or a fixed failure JSON string once attempts run
 * out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

	public sealed class CoroutineRequest : MonoBehaviour
	{
		#region Private

		private static readonly string ERROR = "{\"results\": \"failure\", \"reason\": \"network\"}";

		private static readonly int TIMEOUT = 5000;

		private static readonly int MAX_ATTEMPTS = 3;

		private int mAttempts;

		private DateTime mStartTime;

		private DateTime mEndTime;

		private TimeSpan mTimeLeft;

		private Dictionary<string, string> mHeaders = new Dictionary<string, string>();

		#endregion

		#region Properties

		public Dictionary<string, string> Headers
		{
			get { return this.mHeaders; }
		}

		public Uri Uri { get; set; }

		public byte[] Data { get; set; }

		public Action<string> Callback { get; set; }

		#endregion

		#region Action Methods

		public void Send()
		{
			this.mStartTime = DateTime.UtcNow;
            // The deadline is fixed here, so time spent before the coroutine first runs counts
            // against the five seconds.
            this.mEndTime = this.mStartTime.AddMilliseconds(CoroutineRequest.TIMEOUT);

            this.StartCoroutine("OnCoroutineAction");
		}

		#endregion

		#region Coroutine

		private IEnumerator OnCoroutineAction()
		{
            // With no Data this is a plain GET; with Data, WWW posts it along with Headers.
            WWW www = (this.Data == null) ?
                new WWW(this.Uri.AbsoluteUri) :
                new WWW(this.Uri.AbsoluteUri, this.Data, this.Headers);

			this.mTimeLeft = this.mEndTime - DateTime.UtcNow;

			// The loop can end with the download unfinished; isDone is then false and the failure
			// branch below runs.
			while (!www.isDone && this.mTimeLeft > TimeSpan.Zero)
			{
				this.mTimeLeft = this.mEndTime - DateTime.UtcNow;
				yield return null;
			}

			this.mTimeLeft = TimeSpan.Zero;

			if (www.isDone && String.IsNullOrEmpty(www.error))
			{
				this.mAttempts = 0;

				if (this.Callback != null) this.Callback(www.text);
				www.Dispose();
			}
			else
			{
				// With MAX_ATTEMPTS at 3, failures one and two retry and the third reports ERROR,
				// so at most three requests go out.
				this.mAttempts++;
				if (this.mAttempts < CoroutineRequest.MAX_ATTEMPTS)
				{
					www.Dispose();
					this.Send();
				}
				else
				{
					www.Dispose();
					// The counter is reset so a later Send on this component starts with a full
					// set of attempts.
					this.mAttempts = 0;

					if (this.Callback != null) this.Callback(CoroutineRequest.ERROR);
				}
			}
		}

		#endregion
	}
