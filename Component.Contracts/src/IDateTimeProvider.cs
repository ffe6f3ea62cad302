using System;

namespace Component.Contracts
{
    /// <summary>
    /// The current local and universal time.
    /// </summary>
    public interface IDateTimeProvider
    {
        DateTime Now { get; }
        DateTime UtcNow { get; }
    }
}
