// Stand-in for the platform side of MAUI Essentials, which throws on plain net10.0 (the host supplies it).
using System.Collections.Concurrent;
using Component.Permission.Maui;

namespace Maui.Essentials.Host
{
    /// <summary>
    /// One dedicated thread that runs the queued work in order; awaits inside that work come back to it.
    /// An exception that escapes queued work goes to the platform's handler of unhandled exceptions, where given.
    /// </summary>
    public sealed class HostMainThread : IMainThread
    {
        private readonly BlockingCollection<Action> _queue = new();
        private readonly Thread _thread;
        private readonly Action<Exception> _unhandledException;

        public HostMainThread(Action<Exception> unhandledException = null)
        {
            _unhandledException = unhandledException;
            _thread = new Thread(RunQueue) { IsBackground = true, Name = "Main thread" };
            _thread.Start();
        }

        /// <summary>
        /// Whether the caller runs on the main thread.
        /// </summary>
        public bool IsMainThread => Thread.CurrentThread == _thread;

        /// <summary>
        /// Runs the action now when on the main thread, else queues it there.
        /// </summary>
        public void BeginInvokeOnMainThread(Action action)
        {
            if (IsMainThread)
            {
                action();
            }
            else
            {
                _queue.Add(action);
            }
        }

        public Task InvokeOnMainThreadAsync(Action action)
        {
            return Run(() =>
            {
                action();
                return Task.FromResult(true);
            });
        }

        public Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
        {
            return Run(() => Task.FromResult(func()));
        }

        public Task InvokeOnMainThreadAsync(Func<Task> funcTask)
        {
            return Run(async () =>
            {
                await funcTask();
                return true;
            });
        }

        public Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask)
        {
            return Run(funcTask);
        }

        private Task<T> Run<T>(Func<Task<T>> work)
        {
            var completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    completion.SetResult(await work());
                }
                catch (Exception exception)
                {
                    completion.SetException(exception);
                }
            });
            return completion.Task;
        }

        private void RunQueue()
        {
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext(this));
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception exception) when (_unhandledException != null)
                {
                    _unhandledException(exception);
                }
            }
        }

        private sealed class MainThreadContext : SynchronizationContext
        {
            private readonly HostMainThread _mainThread;

            public MainThreadContext(HostMainThread mainThread)
            {
                _mainThread = mainThread;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                _mainThread._queue.Add(() => d(state));
            }
        }
    }
}
