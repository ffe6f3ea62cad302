/*
 * Lets a task run without being awaited while still surfacing its failure. A continuation that
 * runs only when the task faults breaks into an attached debugger and logs the exception through a
 * logger taken from Startup.ServiceProvider.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Diagnostics.CodeAnalysis;

namespace Component.Branding.Extension
{
    [ExcludeFromCodeCoverage]
    internal static class TaskExtension
    {
        internal static void FireAndForgetSafeAsync(this Task task)
        {
            task.ContinueWith(result =>
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Diagnostics.Debugger.Break();
                }

                if (result.Exception is not null)
                {
                    // The non-generic ILogger is resolved only when a fault happens, so
                    // Startup.Configure must have run first; if no ILogger is registered, the
                    // error is not logged.
                    var logger = Startup.ServiceProvider.GetService<ILogger>();
                    logger?.LogError(result.Exception, "Exception occured during FireAndForget");
                }
            }, TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
