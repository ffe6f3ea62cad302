using Android.Graphics;
using Android.Graphics.Drawables;
using Microsoft.Maui.Handlers;

namespace DRALADEX.Maui;

/// <summary>
/// Android-only styling for MAUI switches: a flat oval thumb and a grey track, applied through the
/// handler mapper rather than per control.
/// </summary>
public static class CustomSwitchHandlersMappers
{
    public static void Init()
    {
        // AppendToMapping runs after the default switch mapping, so these drawables replace what
        // it set. Init must run before switches are created.
#if ANDROID
        SwitchHandler
            .Mapper
            .AppendToMapping("SwitchButton", (handler, view) =>
            {
                if (handler.PlatformView != null)
                {
                    if (handler.PlatformView == null)
                    {
                        return;
                    }

                    var shape = new GradientDrawable();
                    shape.SetColor(Color.Rgb(245, 245, 245));
                    shape.SetShape(ShapeType.Oval);
                    // Size is in raw pixels, not density-independent units.
                    shape.SetSize(60, 60);
                    shape.SetStroke(1, Color.Rgb(235, 235, 235));

                    // SrcIn keeps the track's shape but paints it uniformly grey, whatever the
                    // on/off state.
                    handler.PlatformView.TrackDrawable.SetTint(Color.Rgb(200, 200, 200));
                    handler.PlatformView.TrackDrawable.SetTintMode(PorterDuff.Mode.SrcIn);
                    handler.PlatformView.ThumbDrawable = shape;
                    handler.PlatformView?.ThumbDrawable?.SetTintMode(PorterDuff.Mode.Multiply);
                }
            });
#endif
    }
}
