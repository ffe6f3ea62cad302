namespace DRALADEX.Sidebar.Contracts;

/// <summary>
/// Low battery interval service interface for handling low battery count down intervals.
/// </summary>
public interface ILowBatteryIntervalService
{
    /// <summary>
    /// Gets the current low battery interval index.
    /// </summary>
    /// <returns>The current low battery interval index.</returns>
    Task<int> GetLowBatteryIntervalIndex();

    /// <summary>
    /// Determines whether the low battery interval time is enabled.
    /// </summary>
    /// <returns><c>true</c> if the low battery interval time is enabled; otherwise, <c>false</c>.</returns>
    bool IsLowBatteryIntervalEnabled();

    /// <summary>
    /// Gets the low battery interval index based on the specified value.
    /// </summary>
    /// <param name="value">The value to determine the low battery interval index.</param>
    /// <returns>The low battery interval index.</returns>
    int GetLowBatteryIntervalNum(int value);

    /// <summary>
    /// Gets the low battery interval as a friendly string.
    /// </summary>
    /// <returns>The low battery interval as a friendly string.</returns>
    string GetLowBatteryIntervalString();
}
