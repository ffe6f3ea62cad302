using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Component.Consent.Extensions;

/// <summary>
/// Runs a task without awaiting it and logs its failure.
/// </summary>
public static class TaskExtension
{
    public static void FireAndForgetSafeAsync(this Task task)
    {
        task.ContinueWith(result =>
        {
            var logger = Startup.ServiceProvider?.GetService<ILoggerFactory>()?.CreateLogger(nameof(TaskExtension));
            logger?.LogError(result.Exception, "Exception occured during FireAndForget");
        }, TaskContinuationOptions.OnlyOnFaulted);
    }
}
