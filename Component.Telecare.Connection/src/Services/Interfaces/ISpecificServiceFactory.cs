using Component.Telecare.Connection.Models;

namespace Component.Telecare.Connection.Services.Interfaces;

/// <summary>
/// Creates the strategy of a connection way.
/// </summary>
public interface ISpecificServiceFactory
{
    /// <summary>
    /// The web code is the one entered for <see cref="TelecareConnectionWay.ViaCode"/>.
    /// </summary>
    IConnectionWaySpecificStrategy CreateStrategy(TelecareConnectionWay connectionWay, string webCode = null);
}
