namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Answers feature questions about the connected hearing aids.
/// </summary>
internal interface IInformationProvider
{
    /// <summary>
    /// Whether the master side's volume can be set apart from the other side.
    /// </summary>
    Task<bool> IsVolumeControlDecoupled();

    /// <summary>
    /// Whether any program has a tinnitus noiser.
    /// </summary>
    Task<bool> IsAnyProgramSupportsTinnitus();

    /// <summary>
    /// Whether any program has sound balance.
    /// </summary>
    Task<bool> IsAnyProgramSupportsSoundBalance();

    /// <summary>
    /// Whether the current program offers directional hearing.
    /// </summary>
    Task<bool> IsDirectionalHearingSupported();
}
