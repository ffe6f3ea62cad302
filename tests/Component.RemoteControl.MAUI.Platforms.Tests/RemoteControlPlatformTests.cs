using System.Reflection;
using Android.Graphics.Drawables;
using Android.Views.Accessibility;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Component.Branding;
using Component.HearingAidSimulation.Tests.App;
using Component.RemoteControl.Helpers;
using Component.RemoteControl.MAUI.Controls;
using Component.RemoteControl.MAUI.Platforms.Handlers;
using Component.RemoteControl.MAUI.Views;
using Component.RemoteControl.MAUI.Views.CustomControls;
using Component.RemoteControl.Tests;
using DryIoc.Microsoft.DependencyInjection;
using Maui.Essentials.Host;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Hosting;
using Telecare.Tests;
using AndroidApplication = Android.App.Application;
using BrandingStartup = Component.Branding.Maui.Startup;
using PlatformStartup = Component.RemoteControl.MAUI.Platforms.Startup;

namespace Component.RemoteControl.MAUI.Platforms.Tests;

public class RemoteControlPlatformTests
{
    [Fact]
    public async Task AddRemoteControl_RegistersTheAndroidHandlers_AndTheProgramListingViewGetsTheAccessibilityHelper()
    {
        DispatcherProvider.SetCurrent(new InlineDispatcher());
        typeof(DeviceInfo).GetMethod("SetCurrent", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!.Invoke(null, new object[] { new HostDeviceInfo() });
        PlatformStartup.Apply(new Microsoft.Maui.Controls.Application().Resources);
        using var app = new RemoteControlApp();
        var builder = MauiApp.CreateBuilder();
        var registered = builder.Services.Count;

        builder.AddRemoteControl();

        var handlers = builder.Services.BuildServiceProvider().GetRequiredService<Microsoft.Maui.IMauiHandlersFactory>();
        Assert.Equal(typeof(VerticalSliderHandler), handlers.GetHandlerType(typeof(VerticalCustomSlider)));
        Assert.Equal(typeof(ProgramListEntryHandler), handlers.GetHandlerType(typeof(ProgramListEntry)));
        var added = new ServiceCollection();
        foreach (var service in builder.Services.Skip(registered).Where(service => service.ServiceType.Assembly == typeof(ProgramListingView).Assembly || service.ServiceType == typeof(IAccessibilityHelper)))
        {
            ((ICollection<ServiceDescriptor>)added).Add(service);
        }

        added.AddSingleton<Component.Contracts.IViewRepository, Component.Core.MAUI.Services.ViewRepository>();
        app.Container.Populate(added);
        app.Container.ConfigureRemoteControl();
        await app.ConnectAsync();
        var helpers = MAUI.Startup.ServiceProvider.GetServices<IAccessibilityHelper>();
        Assert.Contains(helpers, helper => helper.GetType().Assembly == typeof(PlatformStartup).Assembly);
        Assert.NotNull(MAUI.Startup.ServiceProvider.GetService<ProgramListingView>());
    }

    [Fact]
    public void AccessibilityHelper_AnswersFromTheSystemAccessibilityManager()
    {
        var builder = MauiApp.CreateBuilder();
        builder.AddRemoteControl();
        var helper = builder.Services.BuildServiceProvider().GetRequiredService<IAccessibilityHelper>();
        var manager = (AccessibilityManager)AndroidApplication.Context.GetSystemService(AndroidApplication.AccessibilityService);

        manager.IsEnabled = true;
        Assert.True(helper.IsAccessibilityEnabled());
        manager.IsEnabled = false;
        Assert.False(helper.IsAccessibilityEnabled());
    }

    [Fact]
    public async Task VerticalSliderHandler_BrandsTheSeekBar_AndSnapsADragToWholeSteps()
    {
        var services = new ServiceCollection().AddLogging();
        BrandingStartup.ConfigureServices(services);
        services.AddSingleton<Microsoft.Maui.ApplicationModel.IAppInfo>(new HostAppInfo { PackageName = "com.privatelabel.app" });
        var configuration = new InMemoryConfigurationService();
        await configuration.SetConfiguration(ConfigurationKeys.SubBrandKey, "zalvovio");
        services.AddSingleton<Component.Contracts.IConfigurationService>(configuration);
        services.AddSingleton<Component.Contracts.IViewRepository, Component.Core.MAUI.Services.ViewRepository>();
        var provider = services.BuildServiceProvider();
        BrandingStartup.Configure(provider);
        provider.ConfigureRemoteControl();
        var context = AndroidApplication.Context;
        context.PackageName = "com.privatelabel.app";
        context.Resources.DisplayMetrics.Density = 2;
        context.Resources.AddDrawable(Resource.Drawable.slider_drawable, "com.privatelabel.app", "slider_drawable", new Drawable());
        var thumb = new Drawable { IntrinsicHeight = 40 };
        var thumbName = await provider.GetRequiredService<Component.Branding.Abstractions.IBrandingService>().GetBrandImageName("slider_control_90");
        context.Resources.AddDrawable(0x7f080002, "com.privatelabel.app", thumbName, thumb);
        var slider = new VerticalCustomSlider { Maximum = 3 };
        var seekBar = new SeekBar(context) { Max = 1000 };
        var handler = new TestSliderHandler();
        handler.SetVirtualView(slider);

        handler.Connect(seekBar);

        for (var attempt = 0; attempt < 200 && seekBar.Progress != 667; attempt++)
        {
            await Task.Delay(50);
            seekBar.Drag(0);
            seekBar.Drag(700);
        }

        Assert.Same(thumb, seekBar.Thumb);
        Assert.False(seekBar.SplitTrack);
        Assert.Equal(12, slider.InitialThumbHeightOffset);
        Assert.NotEqual(0, slider.MinimumTrackColor.Alpha);
        Assert.NotEqual(0, slider.MaximumTrackColor.Alpha);
        Assert.Equal(667, seekBar.Progress);
        Assert.Equal(2, slider.Value);
        Assert.Equal(35, seekBar.PaddingLeft);

        handler.Disconnect(seekBar);
        seekBar.Drag(100);
        Assert.True(seekBar.IsDisposed);
        Assert.Equal(2, slider.Value);
    }

    [Fact]
    public void ProgramListEntryHandler_ConnectedBox_IsTransparentWithoutTextMenus_AndTheCaretAtTheEnd()
    {
        var box = new AppCompatEditText(AndroidApplication.Context) { Text = "Garden" };
        var handler = new TestEntryHandler();

        handler.Connect(box);

        Assert.Equal(Android.Graphics.Color.Transparent, ((ColorDrawable)box.Background).Color);
        Assert.False(box.LongClickable);
        Assert.Equal(6, box.SelectionStart);
        Assert.False(box.CustomSelectionActionModeCallback.OnCreateActionMode(null, null));
        Assert.Same(box.CustomSelectionActionModeCallback, box.CustomInsertionActionModeCallback);
    }

    private sealed class TestSliderHandler : VerticalSliderHandler
    {
        protected override object CreatePlatformView() => new SeekBar(AndroidApplication.Context);

        public void Connect(SeekBar seekBar) => ConnectHandler(seekBar);

        public void Disconnect(SeekBar seekBar) => DisconnectHandler(seekBar);
    }

    private sealed class TestEntryHandler : ProgramListEntryHandler
    {
        public void Connect(AppCompatEditText box) => ConnectHandler(box);
    }
}
