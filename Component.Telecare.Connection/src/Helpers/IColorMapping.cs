using Component.Branding.Abstractions;

namespace Component.Telecare.Connection.Helpers;

/// <summary>
/// The colours of the connection pages, keyed "Connection.{PropertyName}".
/// </summary>
public interface IColorMapping : IComponentColorMapping
{
}
