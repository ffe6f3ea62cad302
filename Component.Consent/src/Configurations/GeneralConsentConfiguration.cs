using Component.Consent.Abstraction.Models;

namespace Component.Consent.Configurations;

/// <summary>
/// The consent of the app itself: given on the welcome page, which cannot be declined, its
/// data-collection consent on the data-collection consent page.
/// </summary>
public class GeneralConsentConfiguration : AbstractConsentConfiguration
{
    /// <inheritdoc />
    public override string[] FeaturesSupported { get; set; } = ["General"];

    /// <inheritdoc />
    public override bool IsOperationalConsentMandatory { get; set; } = true;

    /// <inheritdoc />
    public override UiInfo UiInfo { get; set; } = new(ViewPaths.WelcomePage, ViewPaths.DataCollectionConsentPage);

    /// <inheritdoc />
    public override string ServiceNameLink { get; set; } = "General";
}
