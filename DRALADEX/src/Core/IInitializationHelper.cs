using RENBEVIA.Foundation.Logger;

namespace DRALADEX.Core;

/// <summary>
/// The start-up steps of the app that run once the container is built.
/// </summary>
public interface IInitializationHelper
{
    /// <summary>
    /// The log channels the logger starts with.
    /// </summary>
    Task<LogChannels> GetLogChannel();

    /// <summary>
    /// Sets up the encryption of the stored log.
    /// </summary>
    void InitializeLogEncryption();

    /// <summary>
    /// Chooses the backend environment when none is chosen yet.
    /// </summary>
    void SetDefaultEnvironment();

    /// <summary>
    /// Applies the app's language.
    /// </summary>
    void SetLocalization();
}
