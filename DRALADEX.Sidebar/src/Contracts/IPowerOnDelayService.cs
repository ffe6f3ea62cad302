namespace DRALADEX.Sidebar.Contracts;

/// <summary>
/// Power on delay service interface.
/// </summary>
public interface IPowerOnDelayService
{
    /// <summary>
    /// Gets the power on delay index.
    /// </summary>
    /// <returns>The power on delay index.</returns>
    Task<int> GetPowerOnDelayIndex();

    /// <summary>
    /// Gets the power on delay interval index.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>The index of the power on delay interval.</returns>
    int GetPowerOnDelayIntervalNum(int value);

    /// <summary>
    /// Gets the formatted power on delay interval.
    /// </summary>
    /// <returns>The formatted power on delay interval.</returns>
    string GetPowerOndelayIntervalString();

    /// <summary>
    /// Determines whether the power-on delay is enabled.
    /// </summary>
    /// <returns><c>true</c> if the power-on delay is enabled; otherwise, <c>false</c>.</returns>
    bool IsPowerOnDelayEnabled();
}
