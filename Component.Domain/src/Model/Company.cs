namespace Component.Domain.Model;

/// <summary>
/// The company whose chat flavour the app shows; BEC gets the guided wizard chat, Unknown the plain chat.
/// </summary>
public enum Company
{
    Unknown,
    BEC
}
