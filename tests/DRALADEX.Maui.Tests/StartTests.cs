using Component.Consent.Maui.Views.General.Operational;
using Component.HearingAidConnection.Views;
using Component.RemoteControl.MAUI.Views.CustomControls;
using Component.RemoteControl.MAUI.Views;
using Microsoft.Maui;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Maui.Views.Home;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Maui.Controls;
using System.Net.Http.Json;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The app's start on the host, through the application class, the Bootstrapper and App, and the
/// remote control of the fake hearing aids it connects.
/// </summary>
[Collection(nameof(StartedApp))]
public class StartTests(StartedApp app)
{
    [Fact]
    public async Task StartAsksForTheCountry_ThenTheScanFindsTheFakeHearingAids_AndHomeShowsTheRemoteControl()
    {
        var home = await app.WaitForPageAsync<HomePage>();

        Assert.Equal([typeof(WelcomePage), typeof(ScanPage), typeof(FakeHearingAidsPage), typeof(ScanPage), typeof(HomePage)], app.ShownPages.Take(5));
        Assert.IsType<HomeView>(home.Content);
        var onboardingAccent = await BasicLocator.CurrentBasic.Resolve<Component.Contracts.IColorRepository>().Retrieve(Component.Onboarding.ColorKeys.AccentColor);
        Assert.Equal(System.Drawing.Color.FromArgb(255, 0, 0).ToArgb(), onboardingAccent.ToArgb());
    }

    [Fact]
    public async Task SplitTapAndLeftSliderOnTheHomePagesVolumeTab_WriteTheLeftFakeHearingAidOnly()
    {
        var volume = BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem.Volume();
        var (left, right) = (await volume.GetAsync(Side.Left), await volume.GetAsync(Side.Right));
        var home = await app.WaitForPageAsync<HomePage>();
        VolumeView volumeTab = null;
        await StartedApp.WaitAsync(() => app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
            (volumeTab = home.GetVisualTreeDescendants().OfType<VolumeView>().SingleOrDefault()) != null));
        var written = left.SliderValue == 5 ? 4 : 5;
        try
        {
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
            {
                ((TapGestureRecognizer)volumeTab.FindByName<Label>("SplitMergeLabel").GestureRecognizers.Single()).Command.Execute(null);
                var slider = volumeTab.FindByName<VerticalSlider>("VerticalSliderLeft");
                Assert.True(((VisualElement)slider.Parent).IsVisible);
                slider.Slider.OnSliderValueChanged(written);
                slider.Slider.OnSliderStopTrackingTouch();
            });

            await StartedApp.WaitAsync(async () => (await volume.GetAsync(Side.Left)).SliderValue == written);
            Assert.Equal(right.SliderValue, (await volume.GetAsync(Side.Right)).SliderValue);
        }
        finally
        {
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
                ((TapGestureRecognizer)volumeTab.FindByName<Label>("SplitMergeLabel").GestureRecognizers.Single()).Command.Execute(null));
            await volume.WriteAsync(left, CancellationToken.None, ReceiverSide.Left);
            await volume.WriteAsync(right, CancellationToken.None, ReceiverSide.Right);
        }
    }

    [Fact]
    public async Task SecondStartOnTheSameDataFolder_SkipsTheCountryPrompt_ReconnectsToHome_AndKeepsTheTelecareToken()
    {
        await TelecareConnection.ConnectAsync(app);
        var patient = await TelecareConnection.PatientUuidAsync(app);
        (await BackendAdmin.Client.PostAsJsonAsync($"/admin/patients/{patient}/chat/messages", new { Message = "Did the restart go well?" })).EnsureSuccessStatusCode();
        var start = new System.Diagnostics.ProcessStartInfo("dotnet", [Path.Combine(AppContext.BaseDirectory.Replace("tests/DRALADEX.Maui.Tests", "host/DRALADEX.Host"), "DRALADEX.Host.dll")])
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            Environment = { ["DRALADEX_DATA"] = app.DataDirectory },
        };

        using var host = System.Diagnostics.Process.Start(start);
        var pages = new List<string>();
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(60));
        while (!pages.Any(page => page.Contains(typeof(HomePage).FullName)) && await host.StandardOutput.ReadLineAsync(timeout.Token) is { } line)
        {
            pages.Add(line);
        }

        await host.StandardInput.WriteLineAsync(Component.Telecare.Chat.NavigationPaths.AudiologistView);
        await BackendAdmin.WaitForStoredAsync(store => store["Patients"][0]["ChatMessages"].AsArray().FirstOrDefault(message => (string)message["Message"] == "Did the restart go well?" && message["ReadOnDate"] != null));
        host.StandardInput.Close();
        await host.WaitForExitAsync(timeout.Token);

        Assert.DoesNotContain(pages, page => page.Contains(typeof(WelcomePage).FullName));
        Assert.Equal($"page: {typeof(HomePage).FullName} {DRALADEX.Navigation.Contracts.DraladexViewPaths.HomePage}", pages.Last());
    }
}
