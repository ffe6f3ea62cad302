/*
 * Publishes debug and error log messages as string events for subscribers.
 */
using System;

namespace Component.DataCollection.Services;

public interface ILogEvents
{
    event Action<string> OnLogDebug;
    event Action<string> OnLogError;
}
