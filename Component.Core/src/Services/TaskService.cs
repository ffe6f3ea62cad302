/*
 * Exposes Task.Run and Task.Delay behind ITaskService, so callers depend on the interface rather
 * than on the static Task methods.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Component.Contracts;

namespace Component.Core.Services
{
    public class TaskService : ITaskService
    {
        public Task Run(Action action, CancellationToken cancellationToken = default)
        {
            // A token cancelled before the work starts keeps the delegate from running; once it is
            // running, the delegate must check the token itself.
            return Task.Run(action, cancellationToken);
        }

        public Task Run<TResult>(Func<TResult> function, CancellationToken cancellationToken = default)
        {
            return Task.Run(function, cancellationToken);
        }

        /// <summary>
        /// Completes when the asynchronous function has finished, not when it first awaits.
        /// </summary>
        public Task Run(Func<Task> function, CancellationToken cancellationToken = default)
        {
            return Task.Run(function, cancellationToken);
        }

        public Task<TResult> Run<TResult>(Func<Task<TResult>> function, CancellationToken cancellationToken = default)
        {
            return Task.Run(function, cancellationToken);
        }

        public Task Delay(int delayInMilliseconds, CancellationToken cancellationToken = default)
        {
            // Waits on a timer without blocking a thread; -1 waits until cancelled, and any other
            // negative value throws ArgumentOutOfRangeException.
            return Task.Delay(delayInMilliseconds, cancellationToken);
        }
    }
}
