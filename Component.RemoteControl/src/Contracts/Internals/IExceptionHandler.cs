namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Runs hearing-aid actions so that known exceptions never reach the caller.
/// </summary>
internal interface IExceptionHandler
{
    /// <summary>
    /// Runs the action and handles the hearing-aid exceptions it throws.
    /// </summary>
    Task SafeHandleHaExceptions(Func<Task> action, string? methodName = null);
}
