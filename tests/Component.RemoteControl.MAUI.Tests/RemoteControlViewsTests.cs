using System.Reflection;
using Component.Contracts;
using Component.HearingAidSimulation.Tests.App;
using Component.RemoteControl.MAUI.Views;
using Component.RemoteControl.MAUI.Views.CustomControls;
using Component.RemoteControl.Tests;
using Component.RemoteControl.ViewModels;
using DryIoc.Microsoft.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using Maui.Essentials.Host;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Dispatching;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Telecare.Tests;
using MauiStartup = Component.RemoteControl.MAUI.Startup;

namespace Component.RemoteControl.MAUI.Tests;

public class RemoteControlViewsTests
{
    [Fact]
    public async Task HomeView_ShowsTheCrosTabOfACrosSystem_AndATransmitterSliderDragWritesTheCrosVolume()
    {
        using var app = await StartAsync();
        var tabControl = Resolve<HomeView>().FindByName<TabControlView>("TabControlView");

        await ((TabControlViewModel)tabControl.BindingContext).NavigatedTo();
        var crosView = Assert.IsType<CrosBiCrosView>(tabControl.FindByName<ContentView>("SelectedTabView").Content);
        var cros = app.HearingSystem.GetExtension<ICrosVolumeExtension>();
        var transmitter = crosView.FindByName<VerticalSlider>("VerticalSliderRight");
        await WaitUntil(() => transmitter.Maximum > 4);

        await DragAsync(transmitter, 4, () => cros.GetAsync(Side.Right).Result.SliderValue == 4);
    }

    [Fact]
    public async Task VolumeView_LeftSliderDrag_WritesTheLeftHearingAidVolume()
    {
        using var app = await StartAsync();
        var volumeView = Resolve<VolumeView>();
        await ((VolumeViewModel)volumeView.BindingContext).OnNavigatedTo();
        var left = volumeView.FindByName<VerticalSlider>("VerticalSliderLeft");
        await WaitUntil(() => left.Maximum == 16 && left.Value == 8);

        await DragAsync(left, 3, () => app.HearingSystem.Volume().GetAsync(Side.Left).Result.SliderValue == 3);
        Assert.Equal(8, (await app.HearingSystem.Volume().GetAsync(Side.Right)).SliderValue);
    }

    [Fact]
    public async Task VolumeView_SplitMergeTap_TogglesTheSlidersAndTheSpokenAction()
    {
        using var app = await StartAsync();
        var volumeView = Resolve<VolumeView>();
        var splitMerge = volumeView.FindByName<Label>("SplitMergeLabel");
        Assert.StartsWith("[Accessibility_Split_VolumeSlider_Label]", SemanticProperties.GetDescription(splitMerge));

        ((TapGestureRecognizer)splitMerge.GestureRecognizers.Single()).Command.Execute(null);

        Assert.True(((VolumeViewModel)volumeView.BindingContext).AdjustIndependentlyEnabled);
        Assert.StartsWith("[Accessibility_Merge_VolumeSlider_Label]", SemanticProperties.GetDescription(splitMerge));
        Assert.Equal("\uE900", splitMerge.Text);
    }

    [Fact]
    public async Task TinnitusView_SliderDrag_WritesTheNoiserVolumeOfBothSides()
    {
        using var app = await StartAsync();
        var tinnitusView = Resolve<TinnitusVolumeView>();
        await ((TinnitusVolumeViewModel)tinnitusView.BindingContext).OnNavigatedTo();
        var tinnitus = app.HearingSystem.GetExtension<ITinnitusExtension>();

        await DragAsync(tinnitusView.FindByName<VerticalSlider>("VerticalSlider"), 2,
            () => tinnitus.GetAsync(Side.Left).Result.SliderValue == 2 && tinnitus.GetAsync(Side.Right).Result.SliderValue == 2);
    }

    [Fact]
    public async Task StreamingView_SliderDragWritesTheStreamingVolume_AndTheInfoIconAlerts()
    {
        using var app = await StartAsync();
        var streamingView = Resolve<StreamingView>();

        await DragAsync(streamingView.FindByName<VerticalSlider>("StreamingSlider"), 5,
            () => app.HearingSystem.Streaming().GetVolumeAsync(Side.Left).Result.SliderValue == 5);
        ((TapGestureRecognizer)streamingView.FindByName<Label>("TvInfoIcon").GestureRecognizers.Single()).Command.Execute(null);

        await WaitUntil(() => app.Alerts.Contains("[Streaming_Unpair_TvSound_Info]"));
    }

    [Fact]
    public async Task ProgramListingView_EditAndSaveToolbar_SwitchEachOtherAndStoreTheName()
    {
        using var app = await StartAsync();
        var page = Resolve<ProgramListingView>();
        var viewModel = (ProgramListingViewModel)page.BindingContext;
        await viewModel.OnNavigatedTo(null);
        await WaitUntil(() => viewModel.Programs?.FirstOrDefault()?.IsSelected == true);

        page.ToolbarItems.Single(item => item.AutomationId == "TA-EditPrograms").Command.Execute(null);
        Assert.Equal("TA-SavePrograms", Assert.Single(page.ToolbarItems).AutomationId);
        viewModel.Programs.First().EditableProgramName = "Garden";
        Assert.Single(page.ToolbarItems).Command.Execute(null);

        await WaitUntil(() => page.ToolbarItems.SingleOrDefault()?.AutomationId == "TA-EditPrograms");
        await WaitUntil(() => app.Resolve<IDatabaseStorageService>().GetEntries<Models.Program>().Result.Any(row => row.UserDefinedName == "Garden"));
    }

    private static async Task<RemoteControlApp> StartAsync()
    {
        DispatcherProvider.SetCurrent(new InlineDispatcher());
        typeof(DeviceInfo).GetMethod("SetCurrent", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!.Invoke(null, new object[] { new HostDeviceInfo() });
        MauiStartup.Apply(new Application().Resources);

        var app = new RemoteControlApp();
        var builder = MauiApp.CreateBuilder();
        var registered = builder.Services.Count;
        MauiStartup.AddRemoteControl(builder);
        var added = new ServiceCollection();
        foreach (var service in builder.Services.Skip(registered).Where(service => service.ServiceType.Assembly == typeof(MauiStartup).Assembly))
        {
            ((ICollection<ServiceDescriptor>)added).Add(service);
        }

        added.AddSingleton<IViewRepository, Component.Core.MAUI.Services.ViewRepository>();
        app.Container.Populate(added);
        MauiStartup.ConfigureRemoteControl(app.Container);
        await app.ConnectAsync();
        return app;
    }

    private static T Resolve<T>() => MauiStartup.ServiceProvider.GetService<T>();

    private static async Task DragAsync(VerticalSlider slider, double value, Func<bool> written)
    {
        slider.Slider.OnSliderValueChanged(value);
        slider.Slider.OnSliderStopTrackingTouch();
        await WaitUntil(written);
    }

    private static async Task WaitUntil(Func<bool> condition)
    {
        for (var attempt = 0; attempt < 200 && !condition(); attempt++)
        {
            await Task.Delay(50);
        }

        Assert.True(condition());
    }
}
