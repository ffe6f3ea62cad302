using Component.Branding;
using Component.Contracts;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The brand of the started app: a sub-brand change makes its brand the active one and applies its
/// colours to the app's resources.
/// </summary>
[Collection(nameof(StartedApp))]
public class BrandingTests(StartedApp app)
{
    [Fact]
    public async Task SubBrandChange_MakesItTheActiveBrand_AndAppliesItsColoursToTheApp()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        var configuration = BasicLocator.CurrentBasic.Resolve<IConfigurationService>();
        var branding = BasicLocator.CurrentBasic.Resolve<Component.Branding.Abstractions.IBrandingService>();
        Assert.Equal("DefaultPrivateLabel", (await branding.GetBrandInfo()).BrandDisplayName);

        await configuration.SetConfiguration(ConfigurationKeys.SubBrandKey, "dravenia");

        Assert.Equal("Dravenia", (await branding.GetBrandInfo()).BrandDisplayName);
        var colors = (await BasicLocator.CurrentBasic.Resolve<IActiveBrandProvider>().GetActiveBrand()).Colors;
        await StartedApp.WaitAsync(() => app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
            colors.All(color => Application.Current.Resources.TryGetValue(color.Key, out var applied) && applied.Equals(Color.FromArgb(color.Value)))));
        await configuration.SetConfiguration(ConfigurationKeys.SubBrandKey, string.Empty);
        Assert.Equal("DefaultPrivateLabel", (await branding.GetBrandInfo()).BrandDisplayName);
    }
}
