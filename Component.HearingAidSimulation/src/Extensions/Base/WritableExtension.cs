using System.Threading;
using System.Threading.Tasks;
using Component.HearingAidSimulation.Abstraction.Repositories;
using Component.HearingAidSimulation.Utilities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions.Base;

/// <summary>
/// Represents a base class for editable controllers.
/// </summary>
/// <typeparam name="T">The type of the controller's value.</typeparam>
/// A controller developer can derive from this class when he needs to implement his own extension.
public abstract class WritableExtension<T> : Extension<T>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="WritableExtension{T}"/> class.
    /// </summary>
    /// <param name="repository">The repository.</param>
    protected WritableExtension(IRepository<T> repository)
        : base(repository)
    {
    }

    /// <summary>
    /// Writes the specified value to the device asynchronously.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <param name="receiverSide">The receiver side.</param>
    /// <returns>A Task representing the asynchronous operation.</returns>
    public virtual async Task<bool> WriteAsync(
        T value,
        CancellationToken cancellationToken,
        ReceiverSide receiverSide)
    {
        // Each side is written and announced separately, left before right; if the left update
        // throws, the right side is neither written nor announced.
        if (receiverSide.HasLeft())
        {
            await this.Repository.UpdateAsync(Side.Left, value);
            // The event fires only after the repository update has completed, so handlers that
            // read back the value see the new one.
            RaiseChangedEvent(Side.Left, value);
        }

        if (receiverSide.HasRight())
        {
            await this.Repository.UpdateAsync(Side.Right, value);
            RaiseChangedEvent(Side.Right, value);
        }

        // Always true; a failed update surfaces as an exception rather than as false.
        return true;
    }

    /// <inheritdoc cref="Component.HearingAidSimulation.Abstraction.Repositories.IRepository{T}.IsSupportedAsync" />
    public virtual async ValueTask<bool> IsSupportedAsync(
        Side side,
        ProgramId programId,
        CancellationToken token)
    {
        // Support is decided by the repository alone here; derived classes narrow it further.
        return await this.Repository.IsSupportedAsync(side, programId);
    }

    /// <summary>
    /// Raises the changed event.
    /// </summary>
    /// <param name="side">The side.</param>
    protected abstract void RaiseChangedEvent(Side side, T value);
}
