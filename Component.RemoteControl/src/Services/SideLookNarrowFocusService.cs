using Component.RemoteControl.Contracts.Internals;

namespace Component.RemoteControl.Services;

/// <summary>
/// Speech in loud noise focus of the hearing aids.
/// </summary>
internal class SideLookNarrowFocusService : ISideLookNarrowFocusService
{
}
