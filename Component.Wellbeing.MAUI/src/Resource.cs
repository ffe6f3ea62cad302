/*
 * Makes the Android designer resource IDs reachable from this component's namespace.
 */
namespace Component.Wellbeing.MAUI
{
    public class Resource : _Microsoft.Android.Resource.Designer.Resource
    {
    }
}
