using Component.HearingAidSimulation.Abstraction.Entities;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// TV streamers one side is bonded with; their names are stored as a JSON list.
/// </summary>
public class TvStreamerEntity : SideEntity
{
    public string TvStreamers { get; set; } = "[\"TV Connector\"]";
}
