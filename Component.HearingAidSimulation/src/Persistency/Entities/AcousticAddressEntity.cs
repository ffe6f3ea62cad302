using Component.HearingAidSimulation.Abstraction.Entities;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Acoustic address of one side, stored as JSON, and what may be done with it.
/// </summary>
public class AcousticAddressEntity : SideEntity
{
    public string Address { get; set; } = "{}";

    public bool CanGetArcAddress { get; set; } = true;

    public bool CanGet { get; set; } = true;

    public bool CanWriteArcAddress { get; set; } = true;

    public bool CanWrite { get; set; } = true;

    public bool IsArcFeatureSupported { get; set; } = true;

    public bool IsSupported { get; set; } = true;
}
