namespace Component.RemoteControl.Contracts.Internals;

/// <summary>
/// Baby boomer mode of the hearing aids.
/// </summary>
internal interface IBabyBoomerService
{
}
