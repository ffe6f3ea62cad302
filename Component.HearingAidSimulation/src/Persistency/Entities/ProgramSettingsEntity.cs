using Component.HearingAidSimulation.Abstraction.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Current program of one side and whether programs may be renamed.
/// </summary>
public class ProgramSettingsEntity : SideEntity
{
    public ProgramId CurrentProgram { get; set; } = ProgramId.Universal;

    public bool AreCustomNamesSupported { get; set; } = true;
}
