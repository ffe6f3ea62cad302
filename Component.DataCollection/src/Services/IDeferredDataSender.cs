using System.Threading.Tasks;

namespace Component.DataCollection.Services;

/// <summary>
///     Interface for deferred sender.
/// </summary>
public interface IDeferredDataSender : ILogEvents
{
    /// <summary>
    /// The result reports whether deferred sending succeeded.
    /// </summary>
    Task<bool> SendDeferredDataAsync();
}
