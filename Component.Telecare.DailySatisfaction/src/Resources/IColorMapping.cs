using Component.Branding.Abstractions;

namespace Component.Telecare.DailySatisfaction.Resources;

/// <summary>
/// The colours of the daily satisfaction pages.
/// </summary>
public interface IColorMapping : IComponentColorMapping
{
}
