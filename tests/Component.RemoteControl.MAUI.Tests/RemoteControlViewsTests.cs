using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidSimulation.Abstraction.Persistency;
using Component.RemoteControl.MAUI.Views;
using Component.RemoteControl.MAUI.Views.CustomControls;
using Component.RemoteControl.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Host;
using DRALADEX.Maui.Tests;
using DRALADEX.Maui.Views.Home;
using DRALADEX.Navigation.Contracts;
using Maui.Essentials.Host;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Accessibility;
using Microsoft.Maui.Controls;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.MAUI.Tests;

/// <summary>
/// The remote control's views in the started app: the CROS tab on its home page, the other tabs'
/// views as its container creates them, on the connected fake hearing aids.
/// </summary>
[Collection(nameof(StartedApp))]
public class RemoteControlViewsTests(StartedApp app)
{
    private static IHearingSystem HearingSystem => BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem;

    [Fact]
    public async Task HomeCrosTab_TransmitterSliderDrag_WritesTheCrosVolume()
    {
        var cros = HearingSystem.GetExtension<ICrosVolumeExtension>();
        var before = await cros.GetAsync(Side.Right);
        var home = await ShowHomeWithCrosFakesAsync(true);
        VerticalSlider transmitter = null;
        var written = before.SliderValue == 4 ? 3 : 4;
        try
        {
            await StartedApp.WaitAsync(() => app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
                (transmitter = home.GetVisualTreeDescendants().OfType<CrosBiCrosView>().SingleOrDefault()?.FindByName<VerticalSlider>("VerticalSliderRight")) is { Maximum: > 4 }));
            await DragAsync(transmitter, written, async () => (await cros.GetAsync(Side.Right)).SliderValue == written);
        }
        finally
        {
            await cros.WriteAsync(before, CancellationToken.None, ReceiverSide.Right);
            await ShowHomeWithCrosFakesAsync(false);
        }
    }

    [Fact]
    public async Task VolumeView_SplitMergeTap_SplitsAndMergesTheSliders_AndTheScreenReaderSaysSo()
    {
        await app.WaitForPageAsync<HomePage>();
        var screenReader = (HostSemanticScreenReader)BasicLocator.CurrentBasic.Resolve<ISemanticScreenReader>();
        var localization = BasicLocator.CurrentBasic.Resolve<ILocalizationService>();
        var volumeView = await CreateAsync<VolumeView>();
        var volume = (VolumeViewModel)volumeView.BindingContext;
        var split = volume.AdjustIndependentlyEnabled;

        await TapAsync(volumeView.FindByName<Label>("SplitMergeLabel"));
        Assert.Equal(!split, volume.AdjustIndependentlyEnabled);
        await TapAsync(volumeView.FindByName<Label>("SplitMergeLabel"));

        Assert.Equal(split, volume.AdjustIndependentlyEnabled);
        var spoken = new[] { "Accessibility_Split_VolumeSlider_Feedback", "Accessibility_Merge_VolumeSlider_Feedback" }.Select(localization.GetLocalizedString);
        Assert.Equal(split ? spoken.Reverse() : spoken, screenReader.Announced.TakeLast(2));
    }

    [Fact]
    public async Task TinnitusView_SliderDrag_WritesTheNoiserVolumeOfBothSides()
    {
        await app.WaitForPageAsync<HomePage>();
        var tinnitusView = await CreateAsync<TinnitusVolumeView>();
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => ((TinnitusVolumeViewModel)tinnitusView.BindingContext).OnNavigatedTo());
        var tinnitus = HearingSystem.GetExtension<ITinnitusExtension>();
        var (left, right) = (await tinnitus.GetAsync(Side.Left), await tinnitus.GetAsync(Side.Right));
        var written = left.SliderValue == 2 ? 1 : 2;
        try
        {
            await DragAsync(tinnitusView.FindByName<VerticalSlider>("VerticalSlider"), written,
                async () => (await tinnitus.GetAsync(Side.Left)).SliderValue == written && (await tinnitus.GetAsync(Side.Right)).SliderValue == written);
        }
        finally
        {
            await tinnitus.WriteAsync(left, CancellationToken.None, ReceiverSide.Left);
            await tinnitus.WriteAsync(right, CancellationToken.None, ReceiverSide.Right);
        }
    }

    [Fact]
    public async Task StreamingView_SliderDragWritesTheStreamingVolume_AndTheInfoIconShowsTheUnpairAlert()
    {
        await app.WaitForPageAsync<HomePage>();
        var streamingView = await CreateAsync<StreamingView>();
        var streaming = HearingSystem.Streaming();
        var before = await streaming.GetVolumeAsync(Side.Left);
        var written = before.SliderValue == 5 ? 6 : 5;
        var info = BasicLocator.CurrentBasic.Resolve<ILocalizationService>().GetLocalizedString("Streaming_Unpair_TvSound_Info");
        try
        {
            await DragAsync(streamingView.FindByName<VerticalSlider>("StreamingSlider"), written,
                async () => (await streaming.GetVolumeAsync(Side.Left)).SliderValue == written);
            await TapAsync(streamingView.FindByName<Label>("TvInfoIcon"));

            await StartedApp.WaitAsync(() => Task.FromResult(HostAlerts.Shown.Any(shown => shown.Contains(info))));
        }
        finally
        {
            await streaming.WriteVolumeAsync(before, CancellationToken.None, ReceiverSide.Both);
        }
    }

    /// <summary>
    /// Makes the fakes CROS systems or ordinary hearing aids, as the SQL panel of the fake hearing
    /// aids page does, and shows home again, which asks the hearing aids for its tabs.
    /// </summary>
    private async Task<HomePage> ShowHomeWithCrosFakesAsync(bool isCros)
    {
        await app.WaitForPageAsync<HomePage>();
        await BasicLocator.CurrentBasic.Resolve<ISqlDatabaseAccess>().ExecuteStatementAsync($"update CrosVolumeEntity set IsCros = {(isCros ? 1 : 0)}");
        await app.Platform.NavigateAsync(DraladexViewPaths.FakeHearingAidsPage);
        await app.WaitForPageAsync<FakeHearingAidsPage>();
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().GoBackAsync());
        return await app.WaitForPageAsync<HomePage>();
    }

    private Task<T> CreateAsync<T>() where T : View =>
        app.Platform.MainThread.InvokeOnMainThreadAsync(() => Startup.ServiceProvider.GetRequiredService<T>());

    private Task TapAsync(View view) => app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
        ((TapGestureRecognizer)view.GestureRecognizers.Single()).Command.Execute(null));

    private async Task DragAsync(VerticalSlider slider, double value, Func<Task<bool>> written)
    {
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
        {
            slider.Slider.OnSliderValueChanged(value);
            slider.Slider.OnSliderStopTrackingTouch();
        });
        await StartedApp.WaitAsync(written);
    }
}
