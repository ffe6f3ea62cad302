using Component.Contracts.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using SQLite;

namespace DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;

/// <summary>
/// The one row of the app's stored configuration. A new row has no app or database version yet
/// (empty strings).
/// </summary>
[Table("FoundationConfiguration")]
public class FoundationConfigurationTable
{
    /// <summary>
    /// Key of the row; every row has the same, so the table holds one row.
    /// </summary>
    [PrimaryKey]
    public int Id { get; set; }

    /// <summary>
    /// The app version the database was last used with.
    /// </summary>
    public string AppVersion { get; set; } = string.Empty;

    /// <summary>
    /// The version of the database's content.
    /// </summary>
    public string DatabaseVersion { get; set; } = string.Empty;

    /// <summary>
    /// How the hearing aids were paired.
    /// </summary>
    public PairingType PairingType { get; set; }

    /// <summary>
    /// The brand of the paired hearing aids.
    /// </summary>
    public Brand AppBrand { get; set; }

    /// <summary>
    /// The Telecare access token.
    /// </summary>
    public string AuthToken { get; set; }

    /// <summary>
    /// The token that renews the Telecare access token.
    /// </summary>
    public string RefreshToken { get; set; }

    /// <summary>
    /// The installation the Telecare backend knows this app by.
    /// </summary>
    public string InstallationId { get; set; }

    /// <summary>
    /// When the access token expires (UTC).
    /// </summary>
    public DateTime AuthTokenExpiresAt { get; set; }

    /// <summary>
    /// When the refresh token expires (UTC).
    /// </summary>
    public DateTime RefreshTokenExpiresAt { get; set; }

    /// <summary>
    /// The login generated for the Telecare connection.
    /// </summary>
    public string UserName { get; set; }

    /// <summary>
    /// The password of that login.
    /// </summary>
    public string Password { get; set; }
}
