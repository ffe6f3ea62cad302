namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Ambient mode of the hearing aids.
/// </summary>
internal interface IAmbientModeService
{
}
