using Component.HearingAidSimulation.Abstraction.Entities;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Rule set version of one side.
/// </summary>
public class RuleSetVersionEntity : SideEntity
{
    public string RuleSetVersion { get; set; } = "1.0";

    public bool HasRuleSet { get; set; } = true;
}
