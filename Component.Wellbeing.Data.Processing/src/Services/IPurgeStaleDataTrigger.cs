/*
 * Contract for a trigger that raises PurgeOldData on an interval or when forced.
 */
namespace Component.Wellbeing.Data.Processing.Services;

public interface IPurgeStaleDataTrigger
{
    event EventHandler PurgeOldData;
    int IntervalInMilliseconds { get; }
    void StartTriggerTimer();
    void ForcePurgeOldData();
}
