using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions.Models;

namespace Component.DigitalAssistant.Wrapper.Model;

/// <summary>
/// The fit packets read from the hearing aid.
/// </summary>
public class FitPacketInformation
{
    public IEnumerable<FitPacketPackageDto> FitPackages { get; set; }
}
