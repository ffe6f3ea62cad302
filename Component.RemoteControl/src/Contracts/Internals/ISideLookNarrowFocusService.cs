namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Speech in loud noise focus of the hearing aids.
/// </summary>
internal interface ISideLookNarrowFocusService
{
}
