namespace Component.Telecare.Connection.Services.Interfaces;

/// <summary>
/// The connection backend's addresses for the environment set.
/// </summary>
public interface IBackendUrlService
{
    string PracticeInfoUrl { get; }

    string TelecareLoginSerialNumberUrl { get; }

    string TelecareWebCodeConnectionUrl { get; }
}
