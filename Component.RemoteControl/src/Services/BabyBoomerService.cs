using Component.RemoteControl.Contracts.Internals;

namespace Component.RemoteControl.Services;

/// <summary>
/// Baby boomer mode of the hearing aids.
/// </summary>
internal class BabyBoomerService : IBabyBoomerService
{
}
