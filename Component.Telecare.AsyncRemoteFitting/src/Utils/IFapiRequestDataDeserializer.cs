using Component.Telecare.AsyncRemoteFitting.Models;

namespace Component.Telecare.AsyncRemoteFitting.Utils;

/// <summary>
/// Reads a fitting file.
/// </summary>
public interface IFapiRequestDataDeserializer
{
    /// <summary>
    /// The settings in the file; a file that cannot be read gives a failed result.
    /// </summary>
    FittingSettingsDto DeserializeFapiMetaData(string fittingSettingsJsonString);
}
