using _Microsoft.Android.Resource.Designer;

namespace Component.RemoteControl.MAUI.Platforms
{
    /// <summary>
    /// Exposes resources for the Android platform.
    /// </summary>
    public class Resource : _Microsoft.Android.Resource.Designer.Resource
    {
    }
}
