using Component.Branding.Abstractions;
using Component.Branding.Abstractions.Constants;
using Component.Branding.Maui.Services;
using Component.Contracts;
using Component.Contracts.Models;
using Maui.Essentials.Host;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Branding.Maui.Tests;

public class BrandingTests
{
    private readonly InMemoryConfigurationService _configuration = new();
    private readonly ServiceProvider _services;

    public BrandingTests()
    {
        var services = new ServiceCollection().AddLogging();
        Startup.ConfigureServices(services);
        services.AddSingleton<IAppInfo>(new HostAppInfo { PackageName = "com.privatelabel.app" });
        services.AddSingleton<IConfigurationService>(_configuration);
        _services = services.BuildServiceProvider();
        Startup.Configure(_services);
    }

    [Fact]
    public async Task PicksTheBrandFromPackageNameAndSubBrandSetting()
    {
        var provider = _services.GetRequiredService<IActiveBrandProvider>();
        var subBrands = _services.GetRequiredService<ISubBrandService>();

        Assert.Equal("DefaultPrivateLabel", (await provider.GetActiveBrand()).BrandInfo.BrandDisplayName);
        await _configuration.SetConfiguration(ConfigurationKeys.SubBrandKey, "zalvovio");
        Assert.Equal("Zalvovio", (await provider.GetActiveBrand()).BrandInfo.BrandDisplayName);
        Assert.Equal("DefaultPrivateLabel", subBrands.DefaultBrand.BrandDisplayName);
        Assert.Equal(new[] { "DefaultPrivateLabel", "Dravenia", "myRemote", "Zalvovio" }, subBrands.SupportedBrands.Select(brand => brand.BrandDisplayName).Order(StringComparer.OrdinalIgnoreCase));
    }

    [Theory]
    [InlineData("Dravenia", "#36913A", FeatureStatus.Enabled, true, "logo_dravenia.png")]
    [InlineData("Zalvovio", "#00B30F", FeatureStatus.Unavailable, true, "logo_zalvovio.png")]
    [InlineData("myRemote", "#36913A", FeatureStatus.Disabled, false, "logo_myremote.png")]
    public async Task AnswersForEachPrivateLabel(string subBrand, string successColor, FeatureStatus telecare, bool hasThreshold, string logo)
    {
        await _configuration.SetConfiguration(ConfigurationKeys.SubBrandKey, subBrand);
        var branding = _services.GetRequiredService<Abstractions.IBrandingService>();
        var expectedColor = System.Drawing.ColorTranslator.FromHtml(successColor);

        Assert.Equal(subBrand, (await branding.GetBrandInfo()).BrandDisplayName);
        Assert.Equal(expectedColor.ToArgb(), (await branding.GetColor("StatusSuccessBaseColor")).ToArgb());
        Assert.True((await branding.GetColor("NoSuchColor")).IsEmpty);
        Assert.Equal(telecare, await branding.GetFeatureStatus(ToggleFeatureConstantKeys.Telecare));
        Assert.Equal(hasThreshold ? Tuple.Create(true, 25) : Tuple.Create(false, 0), await branding.GetMetaDataIfExists<int>(MetaDataConstantKeys.AppStartCountThreshold));
        Assert.Equal(logo, await branding.GetBrandImageName("logo.png"));
        Assert.Equal(expectedColor.ToArgb(), (await branding.GetColorPalette()).StatusPalette.SuccessBase.ToArgb());
    }

    [Fact]
    public async Task AppliesBrandColoursAndReappliesOnSubBrandChange()
    {
        var application = new TestApplication();
        await _configuration.SetConfiguration(ConfigurationKeys.SubBrandKey, "Dravenia");
        var branding = _services.GetRequiredService<Abstractions.IBrandingService>();
        await branding.GetBrandInfo();

        Startup.Apply();
        Assert.Equal(Color.FromArgb("#36913A"), application.Resources["StatusSuccessBaseColor"]);
        await _configuration.SetConfiguration(ConfigurationKeys.SubBrandKey, "Zalvovio");

        Assert.Equal(Color.FromArgb("#00B30F"), application.Resources["StatusSuccessBaseColor"]);
        Assert.Equal("Zalvovio", (await branding.GetBrandInfo()).BrandDisplayName);
    }

    public class TestApplication : Application;
}
