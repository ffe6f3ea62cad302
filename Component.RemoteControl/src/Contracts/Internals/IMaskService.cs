namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Mask mode of the hearing aids.
/// </summary>
internal interface IMaskService
{
}
