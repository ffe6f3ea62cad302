namespace Component.Telecare.AsyncRemoteFitting.Models;

/// <summary>
/// The ear a hearing aid sits on.
/// </summary>
public enum EarSide
{
    Left,
    Right
}
