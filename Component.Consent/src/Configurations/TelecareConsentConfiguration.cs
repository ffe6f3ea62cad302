using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Models;

namespace Component.Consent.Configurations;

/// <summary>
/// The consent of the Telecare feature: asked on the operational consent page before a connection
/// to the professional, its data-collection consent on the data-collection consent page.
/// </summary>
public class TelecareConsentConfiguration : IConsentConfiguration
{
    /// <inheritdoc />
    public string[] FeaturesSupported { get; set; } = ["Telecare"];

    /// <inheritdoc />
    public ConsentStatus OperationalConsentStatus { get; set; }

    /// <inheritdoc />
    public ConsentStatus DataCollectionConsentStatus { get; set; }

    /// <inheritdoc />
    public bool IsOperationalConsentMandatory { get; set; } = true;

    /// <inheritdoc />
    public UiInfo UiInfo { get; set; } = new(ViewPaths.OperationalConsentPage, ViewPaths.DataCollectionConsentPage);

    /// <inheritdoc />
    public SubConsent[] SubConsents { get; set; } = [];

    /// <inheritdoc />
    public string ServiceNameLink { get; set; } = "Telecare";
}
