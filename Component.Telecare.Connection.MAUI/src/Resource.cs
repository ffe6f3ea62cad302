/*
 * Exposes the Android designer-generated resource class under this component's namespace.
 */
namespace Component.Telecare.Connection.MAUI;

public class Resource : _Microsoft.Android.Resource.Designer.Resource
{
}
