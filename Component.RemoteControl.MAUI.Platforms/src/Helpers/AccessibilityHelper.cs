/*
 * Reports whether Android accessibility services are enabled by reading IsEnabled on the system
 * AccessibilityManager obtained from the application context.
 */
using Android.App;
using Android.Content.Res;
using Android.Views.Accessibility;
using Component.RemoteControl.Helpers;

namespace Component.RemoteControl.MAUI.Platforms.Helpers
{
    internal class AccessibilityHelper : IAccessibilityHelper
    {   
        public bool IsAccessibilityEnabled()
        {
             return ((AccessibilityManager)Application.Context.GetSystemService(Application.AccessibilityService)).IsEnabled;
        }
    }
}
