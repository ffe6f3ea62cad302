namespace Component.HearingAidSimulation.Persistency.Entities;

/// <summary>
/// Headset mode of one side, and whether a call is streamed to it.
/// </summary>
public class HeadsetModeEntity : SwitchEntity
{
    public bool IsStreamingActive { get; set; }
}
