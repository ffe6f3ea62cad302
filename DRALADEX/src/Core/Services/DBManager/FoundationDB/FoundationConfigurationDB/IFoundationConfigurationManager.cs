using Component.Contracts.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// The foundation's configuration stored in the app's database.
/// </summary>
public interface IFoundationConfigurationManager
{
    /// <summary>
    /// The app version the database was last used with.
    /// </summary>
    string AppVersion { get; set; }

    /// <summary>
    /// The version of the database's content.
    /// </summary>
    string DatabaseVersion { get; set; }

    /// <summary>
    /// How the hearing aids were paired.
    /// </summary>
    PairingType PairingType { get; set; }

    /// <summary>
    /// The brand of the paired hearing aids.
    /// </summary>
    Brand AppBrand { get; set; }
}
