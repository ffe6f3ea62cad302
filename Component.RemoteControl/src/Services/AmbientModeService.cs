using Component.RemoteControl.Contracts.Internals;

namespace Component.RemoteControl.Services;

/// <summary>
/// Ambient mode of the hearing aids.
/// </summary>
internal class AmbientModeService : IAmbientModeService
{
}
