using Android.Graphics.Drawables;
using Android.Views.Accessibility;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Component.Branding.Abstractions;
using Component.Branding.Brands.Enums;
using Component.RemoteControl.Helpers;
using Component.RemoteControl.MAUI.Controls;
using Component.RemoteControl.MAUI.Helpers.Extensions;
using Component.RemoteControl.MAUI.Platforms.Handlers;
using Component.RemoteControl.MAUI.Views.CustomControls;
using DRALADEX.Maui.Tests;
using Microsoft.Extensions.DependencyInjection;
using RENBEVIA.Foundation.Locator.Basic;
using AndroidApplication = Android.App.Application;
using PlatformStartup = Component.RemoteControl.MAUI.Platforms.Startup;

namespace Component.RemoteControl.MAUI.Platforms.Tests;

/// <summary>
/// The remote control's Android parts in the started app: the handlers its MAUI app maps, the
/// accessibility helper its container creates, and the handlers' work on the phone's views.
/// </summary>
[Collection(nameof(StartedApp))]
public class RemoteControlPlatformTests(StartedApp app)
{
    [Fact]
    public async Task TheStartedApp_MapsTheAndroidHandlers_AndItsContainerGivesTheAndroidAccessibilityHelper()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();

        var handlers = DRALADEX.Maui.MauiProgram.serviceProvider.GetRequiredService<Microsoft.Maui.IMauiHandlersFactory>();
        Assert.Equal(typeof(VerticalSliderHandler), handlers.GetHandlerType(typeof(VerticalCustomSlider)));
        Assert.Equal(typeof(ProgramListEntryHandler), handlers.GetHandlerType(typeof(ProgramListEntry)));
        Assert.Equal(typeof(PlatformStartup).Assembly, BasicLocator.CurrentBasic.Resolve<IAccessibilityHelper>().GetType().Assembly);
    }

    [Fact]
    public async Task AccessibilityHelper_AnswersFromTheSystemAccessibilityManager()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var helper = BasicLocator.CurrentBasic.Resolve<IAccessibilityHelper>();
        var manager = (AccessibilityManager)AndroidApplication.Context.GetSystemService(AndroidApplication.AccessibilityService);
        var before = manager.IsEnabled;
        try
        {
            manager.IsEnabled = true;
            Assert.True(helper.IsAccessibilityEnabled());
            manager.IsEnabled = false;
            Assert.False(helper.IsAccessibilityEnabled());
        }
        finally
        {
            manager.IsEnabled = before;
        }
    }

    [Fact]
    public async Task VerticalSliderHandler_BrandsTheSeekBar_AndSnapsADragToWholeSteps()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var context = AndroidApplication.Context;
        var density = context.Resources.DisplayMetrics.Density;
        context.Resources.DisplayMetrics.Density = 2;
        context.Resources.AddDrawable(Resource.Drawable.slider_drawable, context.PackageName, "slider_drawable", new Drawable());
        var thumb = new Drawable { IntrinsicHeight = 40 };
        var branding = BasicLocator.CurrentBasic.Resolve<IBrandingService>();
        var thumbName = await branding.GetBrandImageName("slider_control_90");
        context.Resources.AddDrawable(0x7f080002, context.PackageName, thumbName, thumb);
        try
        {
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
            Assert.Equal((await branding.GetColor(ColorName.SliderMinTrackColor.ToString())).ToMauiColor(), slider.MinimumTrackColor);
            Assert.Equal((await branding.GetColor(ColorName.SliderMaxTrackColor.ToString())).ToMauiColor(), slider.MaximumTrackColor);
            Assert.Equal(667, seekBar.Progress);
            Assert.Equal(2, slider.Value);
            Assert.Equal(35, seekBar.PaddingLeft);

            handler.Disconnect(seekBar);
            seekBar.Drag(100);
            Assert.True(seekBar.IsDisposed);
            Assert.Equal(2, slider.Value);
        }
        finally
        {
            context.Resources.DisplayMetrics.Density = density;
        }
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
