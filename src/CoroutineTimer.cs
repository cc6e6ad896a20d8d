/*
 * Counts down to a deadline in a coroutine and raises TimeUpdate with the remaining time about
 * once a second. When the countdown ends it clears IsRunning, then invokes the action passed to
 * Run, then raises TimeComplete. Stop cancels the countdown without either completion callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

	public sealed class CoroutineTimer : MonoBehaviour
	{
		#region Event Properties

		public event Action<TimeSpan> TimeUpdate;

		public event Action TimeComplete;

		#endregion

		#region Private

		private Action mTimeCompleteAction;

		#endregion

		#region Properties

        public bool IsRunning { get; private set; }

        public DateTime StartTime { get; private set; }

        public DateTime EndTime { get; private set; }

		public TimeSpan TimeLeft { get; private set; }

		#endregion

		#region Action Methods

		public void Run(double ms, Action action = null)
        {
            // A countdown still running is replaced, not joined by a second one.
            this.StopCoroutine("OnCoroutineAction");
            this.StartTime = DateTime.UtcNow;
            this.EndTime = this.StartTime.AddMilliseconds(ms);
            this.IsRunning = true;
            this.mTimeCompleteAction = action;

            this.StartCoroutine("OnCoroutineAction");
        }

        public void Stop()
        {
            this.StopCoroutine("OnCoroutineAction");
			// Stopping fires neither the Run action nor TimeComplete.
			this.TimeLeft = TimeSpan.Zero;
            this.IsRunning = false;
        }

		#endregion

		#region Coroutine

		private IEnumerator OnCoroutineAction()
		{
			this.TimeLeft = this.EndTime - DateTime.UtcNow;

			// When ms is zero or negative the loop is skipped, and completion fires before the
			// coroutine's first yield, that is, inside Run.
			while (this.TimeLeft > TimeSpan.Zero)
			{
				this.TimeLeft = this.EndTime - DateTime.UtcNow;

				// The value is clamped so listeners never see a negative time.
				if(this.TimeLeft < TimeSpan.Zero)
				{
					this.TimeLeft = TimeSpan.Zero;
				}

				if(this.TimeUpdate != null) this.TimeUpdate(this.TimeLeft);

                // The loop tests TimeLeft as it stood before the wait. With 2500 ms, updates
                // report 2.5, 1.5, 0.5 and 0 seconds, and completion follows about a second after
                // the deadline.
                yield return new WaitForSeconds(1.0f);
			}

			this.TimeLeft = TimeSpan.Zero;
            this.IsRunning = false;

            if(this.mTimeCompleteAction != null)
            {
                this.mTimeCompleteAction();
            }

			if(this.TimeComplete != null) this.TimeComplete();
		}

		#endregion
	}
