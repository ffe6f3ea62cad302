using Component.RemoteControl.Contracts.Internals;

namespace Component.RemoteControl.Services;

/// <summary>
/// Mask mode of the hearing aids.
/// </summary>
internal class MaskService : IMaskService
{
}
