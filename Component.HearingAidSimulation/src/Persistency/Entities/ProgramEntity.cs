using Component.HearingAidSimulation.Abstraction.Entities;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// One program of one side.
/// </summary>
public class ProgramEntity : ProgramBoundEntity
{
    public ProgramNameLabel NameLabel { get; set; } = ProgramNameLabel.ALL_PROGRAMS;

    public string CustomName { get; set; }

    public bool IsSelectable { get; set; } = true;
}
