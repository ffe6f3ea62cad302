using Component.Branding.Abstractions.Constants;
using Component.Contracts;
using Component.Contracts.Models;
using DRALADEX.Maui.Tests;
using RENBEVIA.Foundation.Locator.Basic;

namespace Component.Branding.Maui.Tests;

[Collection(nameof(StartedApp))]
public class BrandingTests(StartedApp app)
{
    [Theory]
    [InlineData("Dravenia", "#36913A", FeatureStatus.Enabled, true, "logo_dravenia.png")]
    [InlineData("Zalvovio", "#00B30F", FeatureStatus.Unavailable, true, "logo_zalvovio.png")]
    [InlineData("myRemote", "#36913A", FeatureStatus.Disabled, false, "logo_myremote.png")]
    public async Task AnswersForEachPrivateLabel(string subBrand, string successColor, FeatureStatus telecare, bool hasThreshold, string logo)
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var configuration = BasicLocator.CurrentBasic.Resolve<IConfigurationService>();
        var branding = BasicLocator.CurrentBasic.Resolve<Abstractions.IBrandingService>();
        var expectedColor = System.Drawing.ColorTranslator.FromHtml(successColor);
        await configuration.SetConfiguration(ConfigurationKeys.SubBrandKey, subBrand);
        try
        {
            Assert.Equal(subBrand, (await branding.GetBrandInfo()).BrandDisplayName);
            Assert.Equal(expectedColor.ToArgb(), (await branding.GetColor("StatusSuccessBaseColor")).ToArgb());
            Assert.True((await branding.GetColor("NoSuchColor")).IsEmpty);
            Assert.Equal(telecare, await branding.GetFeatureStatus(ToggleFeatureConstantKeys.Telecare));
            Assert.Equal(hasThreshold ? Tuple.Create(true, 25) : Tuple.Create(false, 0), await branding.GetMetaDataIfExists<int>(MetaDataConstantKeys.AppStartCountThreshold));
            Assert.Equal(logo, await branding.GetBrandImageName("logo.png"));
            Assert.Equal(expectedColor.ToArgb(), (await branding.GetColorPalette()).StatusPalette.SuccessBase.ToArgb());
        }
        finally
        {
            await configuration.SetConfiguration(ConfigurationKeys.SubBrandKey, string.Empty);
        }
    }
}
