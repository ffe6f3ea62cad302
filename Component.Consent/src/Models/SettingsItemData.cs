namespace Component.Consent.Models;

/// <summary>
/// One row of the consent settings lists.
/// </summary>
public class SettingsItemData
{
    public string FeatureKey { get; set; }

    public string Title { get; set; }

    public string Content { get; set; }

    public bool IsEnabled { get; set; }
}
