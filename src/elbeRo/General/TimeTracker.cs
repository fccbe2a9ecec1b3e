/*
 * Raises timed events from a Coroutine started in the constructor. Every interval it raises
 * OnTimerInterval, and it raises OnDayChanged when a day boundary has passed since the last day
 * event. Dispose stops the coroutine and raises OnTimerFinished, while the finalizer only stops
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Object = UnityEngine.Object;

using UnityEngine;



#region ### elbeRo : METADATA ###
#endregion ### END : METADATA ###

namespace elbeRo.General {
	public class TimeTracker : IDisposable {

		public event Action<int> OnDayChanged;
		public event Action OnTimerInterval;
		public event Action OnTimerFinished;

		protected Coroutine updateCoroutine;
		protected DateTime startTime;
		protected DateTime lastTimerEvent;
		protected int timerInterval;

		/// <summary>
		/// The interval is in seconds. lastTimerEvent starts at startTime, so the first day check
		/// measures from startTime.
		/// </summary>
		public TimeTracker(DateTime startTime, int interval = 1) {
			this.startTime = startTime;
			timerInterval = interval;
			lastTimerEvent = startTime;
			updateCoroutine = Coroutine.Create(UpdateTimer(), true);
		}

		~TimeTracker() {
			if(updateCoroutine != null) {
				updateCoroutine.KillCoroutine();
				updateCoroutine = null;
			}
		}

		private YieldInstruction cachedYieldInstruction;

		IEnumerator UpdateTimer() {
			// One WaitForSeconds object is created here and reused on every loop pass.
			cachedYieldInstruction = new WaitForSeconds(timerInterval);
			while(true) {
				yield return cachedYieldInstruction;
				if(OnTimerInterval != null)
					OnTimerInterval();

				// The day check and its lastTimerEvent update run only while OnDayChanged has a
				// subscriber, so elapsed days keep accumulating while nobody listens.
				if(OnDayChanged != null) {
					var now = DateTime.Now;
					var timespan = (float)(now - lastTimerEvent).TotalDays;
					// This fires on a change of calendar day or after a full day has elapsed. For
					// example, 23:50 on day 5 to 00:10 on day 6 is about 0.014 days, but the day
					// differs, so it fires.
					var isNextDay = now.Day != lastTimerEvent.Day || timespan >= 1f;

					if(isNextDay) {
						// The clamp puts a floor of 1 on the count, because the upper bound is
						// timespan itself: 0.014 reports 1, and 2.5 is truncated to 2.
						OnDayChanged( (int)(Mathf.Clamp(timespan, 1f, timespan )));
						lastTimerEvent = now;
					}
				}
			}
		}

		public void Dispose() {
			if(updateCoroutine != null) {
				updateCoroutine.KillCoroutine();
				updateCoroutine = null;
			}
			// Dispose does not clear the events, so a second call raises OnTimerFinished again.
			cachedYieldInstruction = null;

			if(OnTimerFinished != null)
				OnTimerFinished();
		}
	}
}
