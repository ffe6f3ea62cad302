using System;
using System.Threading.Tasks;

using Android.Graphics.Drawables;
using Android.Widget;
using AsyncAwaitBestPractices;
using Component.Branding.Abstractions;
using Component.Branding.Brands.Enums;
using Component.RemoteControl.MAUI.Helpers.Extensions;
using Component.RemoteControl.MAUI.Views.CustomControls;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

namespace Component.RemoteControl.MAUI.Platforms
{
    /// <summary>
    /// Android handler for VerticalCustomSlider that brands the SeekBar and snaps its progress to
    /// whole slider steps.
    /// </summary>
    public class VerticalSliderHandler : SliderHandler
    {
        private VerticalCustomSlider _verticalCustomSlider;
#if ANDROID
        protected override void ConnectHandler(SeekBar platformView)
#else
        protected void ConnectHandler(SeekBar platformView)
#endif
        {
            if (platformView is null)
            {
                return;
            }

            base.ConnectHandler(platformView);

            _verticalCustomSlider = VirtualView as VerticalCustomSlider;
            // Styling runs without awaiting so connection is not blocked; failures are swallowed
            // by SafeFireAndForget.
            InitializeProgressBar(platformView).SafeFireAndForget();
            platformView.RequestLayout();
        }
        
        private async Task InitializeProgressBar(SeekBar handler)
        {
            // Relies on ConfigureRemoteControl having set the provider before any slider is
            // connected.
            var brandingService = Startup.ServiceProvider.GetService<IBrandingService>();
            var context = Platform.AppContext;
        
            handler.ProgressDrawable = context.GetDrawable(Resource.Drawable.slider_drawable);

                var brandImageFileName = await brandingService.GetBrandImageName("slider_control_90");
#if ANDROID
                int resourceId = context.Resources.GetIdentifier(brandImageFileName, "drawable", Context.PackageName);
#else
                int resourceId = context.Resources.GetIdentifier(brandImageFileName, "drawable", context.PackageName);
#endif
                var thumb = context.GetDrawable(resourceId);

                // SetThumb() method sets the thumb drawable to null if null is passed as an argument.
                // If ProgressBar.Thumb is null, it means that SetThumb() has been called before.
                if (handler.Thumb != null)
                {
                    // Track colours are applied before the thumb is swapped and again after
                    // SplitTrack is cleared.
                    await ApplyTrackColor(_verticalCustomSlider, brandingService);
        
                    handler.SetThumb(thumb);
        
                    // The offset is half the new thumb's height plus 4 pixels, converted to
                    // device-independent units.
                    int thumbHeightOffset = handler.Thumb.IntrinsicHeight / 2;
        
                    _verticalCustomSlider.InitialThumbHeightOffset = context.FromPixels(thumbHeightOffset + 4);
                }
        
                handler.SplitTrack = false;

                await ApplyTrackColor(_verticalCustomSlider, brandingService);
          
            // These subscriptions are undone in DisconnectHandler; they are added only after the
            // awaits, so touches before styling ends are not forwarded.
            handler.StopTrackingTouch += HandlerOnStopTrackingTouch;
            handler.ProgressChanged += HandlerOnProgressChanged;
        
            // This code line removes slider ghosting (Visual remains of the thumb control on its previous position).
            handler.PostInvalidate();
        }
        
        private static async Task ApplyTrackColor(Slider verticalCustomSlider, IBrandingService brandingService)
        {
            var sliderMinTrackColor = await brandingService.GetColor(ColorName.SliderMinTrackColor.ToString());
            var sliderMaxTrackColor = await brandingService.GetColor(ColorName.SliderMaxTrackColor.ToString());
        
            verticalCustomSlider.MaximumTrackColor = sliderMaxTrackColor.ToMauiColor();
            verticalCustomSlider.MinimumTrackColor = sliderMinTrackColor.ToMauiColor();
        }
        
        private void HandlerOnStopTrackingTouch(object sender, SeekBar.StopTrackingTouchEventArgs e)
        {
            _verticalCustomSlider.OnSliderStopTrackingTouch();
        }
        
        private void HandlerOnProgressChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            var seekbar = (SeekBar)sender;
        
            if (seekbar is not null)
            {
                // Thumb offset and horizontal padding are reset to 35 pixels on every progress
                // change.
                seekbar.ThumbOffset = 35;
       
                seekbar.SetPadding(35, 0, 35, 0);
        
                // Step is SeekBar pixels per slider unit, truncated to two decimals; with Max 1000
                // and Maximum 3 it is 333.33.
                double step = Math.Truncate(seekbar.Max / _verticalCustomSlider.Maximum*100) / 100;
                // Progress is snapped to the nearest whole unit, e.g. 700 / 333.33 rounds to 2 and
                // the SeekBar is set to 666.
                var progress = Math.Round(seekbar.Progress / step);
                // Setting Progress can raise ProgressChanged again; the snapped value maps back to
                // the same unit.
                seekbar.Progress = Convert.ToInt32(progress * step);
        
                _verticalCustomSlider.OnSliderValueChanged(progress);
            }
            
            // Raised even when the sender is not a SeekBar, unlike the value update above.
            _verticalCustomSlider.OnProgressChanged();
        }
        
#if ANDROID
        protected override void DisconnectHandler(SeekBar platformView)
#else
        protected void DisconnectHandler(SeekBar platformView)
#endif
        {
            if (platformView is null)
            {
                return;
            }
        
            base.DisconnectHandler(platformView);
        
            platformView.ProgressChanged -= HandlerOnProgressChanged;
            platformView.StopTrackingTouch -= HandlerOnStopTrackingTouch;
        
            // The native view is disposed here, so the handler must not be reconnected to it.
            platformView.Dispose();
        }
    }
}
