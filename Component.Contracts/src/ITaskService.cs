using System;
using System.Threading;
using System.Threading.Tasks;

namespace Component.Contracts
{
    /// <summary>
    /// Runs work in the background and waits.
    /// </summary>
    public interface ITaskService
    {
        Task Run(Action action, CancellationToken cancellationToken = default);
        Task Run<TResult>(Func<TResult> function, CancellationToken cancellationToken = default);
        Task Run(Func<Task> function, CancellationToken cancellationToken = default);
        Task<TResult> Run<TResult>(Func<Task<TResult>> function, CancellationToken cancellationToken = default);
        Task Delay(int delayInMilliseconds, CancellationToken cancellationToken = default);
    }
}
