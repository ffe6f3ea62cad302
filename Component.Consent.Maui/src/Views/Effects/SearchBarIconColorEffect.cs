namespace Component.Consent.Maui.Views.Effects;

/// <summary>
/// Colours the search bar's icon in the consent pages' language search.
/// </summary>
public class SearchBarIconColorEffect : RoutingEffect
{
}
