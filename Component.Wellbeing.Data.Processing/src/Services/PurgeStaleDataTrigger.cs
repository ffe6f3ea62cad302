/*
 * Raises PurgeOldData every twelve hours (43,200,000 ms) by chaining one-shot timers from the
 * factory, and raises it on demand through ForcePurgeOldData.
 */
using System.Timers;
using Component.Contracts;
using ITimer = Component.Contracts.ITimer;

namespace Component.Wellbeing.Data.Processing.Services;

public class PurgeStaleDataTrigger : IPurgeStaleDataTrigger
{
	private readonly ITimerFactory _timerFactory;
	private ITimer? _timer;

	public event EventHandler? PurgeOldData;
	public int IntervalInMilliseconds => (int)TimeSpan.FromHours(12).TotalMilliseconds;

	public PurgeStaleDataTrigger(ITimerFactory timerFactory)
	{
		_timerFactory = timerFactory;
	}

	public void StartTriggerTimer()
	{
		_timer = _timerFactory.GetTimer();
		_timer.Interval = IntervalInMilliseconds;
		// AutoReset is off, so each timer fires once; OnTimerElapsed then closes it and starts a
		// fresh one.
		_timer.AutoReset = false;
		_timer.Elapsed += OnTimerElapsed;
		_timer.Start();
	}

	public void ForcePurgeOldData()
	{
		// Raises the event immediately without resetting the pending timer.
		RaiseDataPurgeEvent();
	}

	protected void OnTimerElapsed(object sender, ElapsedEventArgs e)
	{
		RaiseDataPurgeEvent();
		_timer.Elapsed -= OnTimerElapsed;
		_timer.Close();
		StartTriggerTimer();
	}

	internal void RaiseDataPurgeEvent()
	{
		PurgeOldData?.Invoke(this, EventArgs.Empty);
	}
}
