using Component.Contracts.Models;

namespace DRALADEX.Core.Services.Branding;

/// <summary>
/// The app's configuration of its brand.
/// </summary>
public interface IConfigurationManager
{
    /// <summary>
    /// The app record of the active brand.
    /// </summary>
    AppRecord AppRecord { get; }
}
