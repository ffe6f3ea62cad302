using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Abstraction.Repositories.ExtensionRepositories;
using Component.HearingAidSimulation.Utilities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Extensions.Base;

/// <summary>
/// A feature each side of a fake hearing system switches on or off, kept in the system's stored
/// rows.
/// </summary>
internal abstract class SwitchExtension<TExtension>
{
    protected SwitchExtension(ISwitchRepository<TExtension> repository, IFakeBleHearingSystem hearingSystem)
    {
        Repository = repository;
        HearingSystem = hearingSystem;
    }

    protected ISwitchRepository<TExtension> Repository { get; }

    protected IFakeBleHearingSystem HearingSystem { get; }

    public Task<bool> IsSupportedAsync(Side side, CancellationToken cancellationToken = default) => Repository.IsSupportedAsync(side);

    /// <summary>
    /// The master side for MasterSide, every side of the system for Fitted, else the sides HasLeft
    /// and HasRight name.
    /// </summary>
    protected IEnumerable<Side> AddressedSides(ReceiverSide receiverSide) => receiverSide switch
    {
        ReceiverSide.MasterSide => [HearingSystem.MasterSide],
        ReceiverSide.Fitted or ReceiverSide.FittedReceiver => HearingSystem.Sides,
        _ => HearingSystem.Sides.Where(side => side == Side.Left ? receiverSide.HasLeft() : side == Side.Right && receiverSide.HasRight())
    };

    /// <summary>
    /// Switches the feature on or off at each addressed side; true once written.
    /// </summary>
    protected async Task<bool> SetEnabledAsync(ReceiverSide receiverSide, bool enabled)
    {
        foreach (var side in AddressedSides(receiverSide))
        {
            await Repository.SetEnabledAsync(side, enabled);
        }

        return true;
    }
}
