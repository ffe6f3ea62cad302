using Component.Branding.Abstractions;

namespace Component.Telecare.Lessons.Helpers;

/// <summary>
/// The colours of the lesson pages, keyed "Lessons.{PropertyName}".
/// </summary>
public interface IColorMapping : IComponentColorMapping
{
}
