namespace Component.Telecare.Connection.Models;

/// <summary>
/// The login data the backend answers a new connection with.
/// </summary>
public class ConnectionResponse
{
    public string AuthToken { get; set; }

    public string RefreshToken { get; set; }

    public string InstallationId { get; set; }

    public int ExpiresIn { get; set; }

    public int RefreshTokenExpiresIn { get; set; }

    public string GeneratedUsername { get; set; }
}
