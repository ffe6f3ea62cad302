namespace Component.Wellbeing.Data.Processing.Services;

public interface ISyncTimeSpanCalculator
{
    /// <summary>
    /// Days from the previous sync to now; 0 when there was no previous sync.
    /// </summary>
    double GetElapsedDaysSincePreviousSync(DateTime previousSync);
}
