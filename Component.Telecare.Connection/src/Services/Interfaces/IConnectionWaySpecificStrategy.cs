using Component.Telecare.Connection.Models;

namespace Component.Telecare.Connection.Services.Interfaces;

/// <summary>
/// The connect call of one connection way.
/// </summary>
public interface IConnectionWaySpecificStrategy
{
    TelecareConnectionWay ConnectionWay { get; }

    /// <summary>
    /// The localization key of the text shown while connecting.
    /// </summary>
    string LocalizationTextLoadingView { get; }

    Task<TelecareConnectionResponseWrapper> ConnectAsync(string password);
}
