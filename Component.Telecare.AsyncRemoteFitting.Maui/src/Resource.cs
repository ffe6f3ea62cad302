/*
 * Derives from the Android resource designer class, adding only an empty public constructor.
 */
namespace Component.Telecare.AsyncRemoteFitting.Maui
{
    public class Resource : _Microsoft.Android.Resource.Designer.Resource
    {
        public Resource()
        {
        }
    }
}
