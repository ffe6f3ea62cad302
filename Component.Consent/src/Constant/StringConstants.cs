namespace Component.Consent.Constant;

/// <summary>
/// Navigation parameter names used by the consent pages.
/// </summary>
public static class StringConstants
{
    public const string FeatureKey = nameof(FeatureKey);
    public const string ConsentStatus = nameof(ConsentStatus);
    public const string OnFittingCountrySelected = nameof(OnFittingCountrySelected);
}
