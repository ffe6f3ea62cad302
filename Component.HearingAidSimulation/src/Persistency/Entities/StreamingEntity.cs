using Component.HearingAidSimulation.Abstraction.Entities;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Streaming of one side.
/// </summary>
public class StreamingEntity : SideEntity
{
    public int SliderValue { get; set; } = 8;

    public int MaximalPosition { get; set; } = 16;

    public StreamingSource? Source { get; set; } = StreamingSource.None;

    public bool PhoneClipAvailable { get; set; }

    public int NumberOfTvBoxes { get; set; }

    public bool PhoneEnabled { get; set; }

    public bool TvEnabled { get; set; }
}
