using Component.HearingAidSimulation.Abstraction.Entities;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Mask mode of one side.
/// </summary>
public class MaskModeEntity : SideEntity
{
    public MaskMode MaskMode { get; set; }

    public ModeLimitations Limitations { get; set; }

    public bool CanGet { get; set; } = true;

    public bool IsChannelGainModificationSupported { get; set; } = true;
}
