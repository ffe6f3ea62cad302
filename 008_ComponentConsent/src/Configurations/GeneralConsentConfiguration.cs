using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Models;

namespace Component.Consent.Configurations;

/// <summary>
/// The consent of the app itself: given on the welcome page, which cannot be declined, its
/// data-collection consent on the data-collection consent page.
/// </summary>
public class GeneralConsentConfiguration : IConsentConfiguration
{
    /// <inheritdoc />
    public string[] FeaturesSupported { get; set; } = ["General"];

    /// <inheritdoc />
    public ConsentStatus OperationalConsentStatus { get; set; }

    /// <inheritdoc />
    public ConsentStatus DataCollectionConsentStatus { get; set; }

    /// <inheritdoc />
    public bool IsOperationalConsentMandatory { get; set; } = true;

    /// <inheritdoc />
    public UiInfo UiInfo { get; set; } = new(ViewPaths.WelcomePage, ViewPaths.DataCollectionConsentPage);

    /// <inheritdoc />
    public SubConsent[] SubConsents { get; set; } = [];

    /// <inheritdoc />
    public string ServiceNameLink { get; set; } = "General";
}
