using Component.Onboarding;
using Component.Wellbeing.Abstractions.Interfaces;
using Component.Wellbeing.ActiveHealth.ViewModel;
using Component.Wellbeing.Contracts;
using Component.Wellbeing.Contracts.Services;
using Microsoft.Maui.Controls;
using NSubstitute;

namespace Component.Wellbeing.MAUI.Tests;

public class WellbeingStartupTests
{
    [Fact]
    public async Task SwitchingWellbeingOnWithSupportedHearingAids_StartsTheReadout_AndTheDashboardShowsTheData()
    {
        using var app = new TestApp();
        Startup.Configure(app.Container);
        var activated = new TaskCompletionSource<bool>();
        app.Get<IWellbeingComponentStateHandler>().IsActiveChanged += (_, e) => activated.TrySetResult(e.NewState);

        await app.ConnectFakeAsync();
        Assert.True(await activated.Task.WaitAsync(TimeSpan.FromSeconds(60)));
        await TestApp.Eventually(() => Task.FromResult(ActiveHealth.Startup.ServiceProvider == app.Container));
        var mainMenu = app.Get<MainMenuViewModel>();
        await mainMenu.Initialize();
        var initialReadout = new TaskCompletionSource<bool>();
        app.Get<IFitDataService>().InitialReadoutComplete += (_, e) => initialReadout.TrySetResult(e.IsComplete);
        await app.ConnectFakeAsync();
        await initialReadout.Task.WaitAsync(TimeSpan.FromSeconds(60));
        app.Wellbeing.Log(1, 4, 10);
        app.Wellbeing.Log(2, 5, 25);
        await app.ConnectFakeAsync();

        var steps = mainMenu.StepsCounterTileViewModel.DailyProgressViewModel.ActivityDisplayViewModel;
        await TestApp.Eventually(() => Task.FromResult(steps.ActivityAsString != "0" && steps.ActivityAsString != null));
        Assert.Equal("29", steps.ActivityAsString);
    }

    [Fact]
    public async Task InitResources_PutsTheBrandsWellbeingThemeIntoTheResources_OnlyWhenTheBrandDefinesIt()
    {
        using var app = new TestApp();
        Startup.Configure(app.Container);
        var withTheme = new ResourceDictionary();
        var withoutTheme = new ResourceDictionary();

        await Startup.InitResources(withTheme);
        app.HasRequirements = false;
        await Startup.InitResources(withoutTheme);

        Assert.Equal(Abstractions.Models.Theming.ColorScheme.Colorful, withTheme["ColorScheme"]);
        Assert.Equal(Abstractions.Models.Theming.GraphicScheme.Flat, withTheme["GraphicScheme"]);
        Assert.IsType<Microsoft.Maui.Graphics.Color>(withTheme["Steps_MenuTile_IconColor"]);
        Assert.Empty(withoutTheme);
    }

    [Fact]
    public async Task RegisterWellbeingOnboarding_RegistersTheOnboardingPage_WhenTheAppHasOnboarding()
    {
        var onboarding = Substitute.For<IOnboardingService>();

        await Startup.RegisterWellbeingOnboarding(onboarding);
        await Startup.RegisterWellbeingOnboarding(null);

        await onboarding.Received(1).RegisterOnboardingPages("Wellbeing", Arg.Is<string[]>(p => p.SequenceEqual(new[] { NavigationPaths.Onboarding })));
    }
}
