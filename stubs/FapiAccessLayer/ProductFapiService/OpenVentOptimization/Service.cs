// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.OpenVentOptimization
{
    /// <summary>
    /// The OpenVentOptimization FAPI service.
    /// </summary>
    public static class Service
    {
        /// <summary>
        /// Service id, as listed in a device's FAPI contracts.
        /// </summary>
        public const int Id = 13;

        /// <summary>
        /// Service name.
        /// </summary>
        public const string Name = "OpenVentOptimization";
    }
}
