// Stand-in for the platform's MAUI dispatcher, which plain net10.0 lacks (the host supplies it).
using Microsoft.Maui.Dispatching;

namespace Maui.Essentials.Host
{
    /// <summary>
    /// Dispatches MAUI's UI work onto the host's main thread.
    /// </summary>
    public sealed class HostDispatcher(HostMainThread mainThread) : IDispatcher, IDispatcherProvider
    {
        /// <inheritdoc />
        public bool IsDispatchRequired => !mainThread.IsMainThread;

        /// <inheritdoc />
        public IDispatcher GetForCurrentThread() => this;

        /// <inheritdoc />
        public bool Dispatch(Action action)
        {
            mainThread.BeginInvokeOnMainThread(action);
            return true;
        }

        /// <inheritdoc />
        public bool DispatchDelayed(TimeSpan delay, Action action)
        {
            Task.Delay(delay).ContinueWith(_ => mainThread.BeginInvokeOnMainThread(action));
            return true;
        }

        /// <inheritdoc />
        public IDispatcherTimer CreateTimer() => new HostDispatcherTimer(mainThread);

        private sealed class HostDispatcherTimer(HostMainThread mainThread) : IDispatcherTimer
        {
            private Timer _timer;

            public TimeSpan Interval { get; set; }

            public bool IsRepeating { get; set; } = true;

            public bool IsRunning => _timer != null;

            public event EventHandler Tick;

            public void Start()
            {
                Stop();
                _timer = new Timer(_ => mainThread.BeginInvokeOnMainThread(OnTick), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
            }

            public void Stop()
            {
                _timer?.Dispose();
                _timer = null;
            }

            private void OnTick()
            {
                if (!IsRepeating)
                {
                    Stop();
                }

                Tick?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
