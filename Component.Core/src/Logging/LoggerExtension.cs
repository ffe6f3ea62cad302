/*
 * Adds an ILogger extension that logs a fixed message and passes a string dictionary as the
 * structured state object.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace Component.Core.Logging
{
    public static class LoggerExtension
    {
        public static void LogWithCustomDimensions(this ILogger logger, LogLevel logLevel, string message, IDictionary<string , string> customDimensions)
        {
            // Uses a default EventId and a formatter that ignores both the state and the
            // exception.
            logger.Log(
                logLevel,
                new EventId(),
                state: customDimensions,
                exception: null,
                (IDictionary<string, string> s, Exception e) => message);
        }
    }
}
