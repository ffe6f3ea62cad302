using Microsoft.Maui.Controls.Platform;

namespace Component.Consent.Maui.Platforms;

/// <summary>
/// The platform side of the search bar icon colour effect.
/// </summary>
public class SearchBarIconColorEffect : PlatformEffect
{
    /// <inheritdoc />
    protected override void OnAttached()
    {
    }

    /// <inheritdoc />
    protected override void OnDetached()
    {
    }
}
