using Component.HearingAidSimulation.Abstraction.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// What discovery tells about one side.
/// </summary>
public class DiscoveryInformationEntity : SideEntity
{
    public Brand Brand { get; set; } = Brand.BelmerexMore;

    public ulong HiType { get; set; }

    public Guid Guid { get; set; } = Guid.NewGuid();

    public string Address { get; set; } = string.Empty;

    public bool IsAddressValid { get; set; } = true;

    public bool IsConfiguredBinaural { get; set; } = true;

    public string PartnerId { get; set; } = string.Empty;

    public string Name { get; set; } = "Fake hearing aid";

    public string ShortName { get; set; } = "Fake";

    public string SerialNumber { get; set; } = string.Empty;
}
