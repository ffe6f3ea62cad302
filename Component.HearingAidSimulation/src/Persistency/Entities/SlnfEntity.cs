using Component.HearingAidSimulation.Abstraction.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Speech in loud noise focus of one side.
/// </summary>
public class SlnfEntity : SideEntity
{
    public Slnf Slnf { get; set; }

    public bool CanGet { get; set; } = true;
}
