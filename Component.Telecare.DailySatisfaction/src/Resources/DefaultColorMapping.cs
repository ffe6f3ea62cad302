namespace Component.Telecare.DailySatisfaction.Resources;

/// <summary>
/// The daily satisfaction colours of every brand.
/// </summary>
public class DefaultColorMapping : IColorMapping
{
}
