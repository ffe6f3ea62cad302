// Stand-in for the hearing-aid maker's SHS.SAT.Fitting.DeviceAccess.FapiSerializer (not served by any registry): 040 imports its namespace and calls nothing in it.
namespace SHS.SAT.Fitting.DeviceAccess.FapiSerializer
{
    /// <summary>
    /// The serializer's namespace.
    /// </summary>
    internal static class FapiSerializer
    {
    }
}
