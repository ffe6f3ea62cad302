namespace Component.DigitalAssistant.Interfaces;

/// <summary>
/// Remembers when the assistant was last used.
/// </summary>
public interface IDigitalAssistantUsageTracker
{
    Task TrackUsage();
    Task<bool> WasUsedWithin(TimeSpan timeSpan);
    Task Reset();
}
