using System;

namespace Component.Contracts
{
    /// <summary>
    /// The version of the running app.
    /// </summary>
    public interface IApplicationVersionService
    {
        Version CurrentVersion { get; }
    }
}
