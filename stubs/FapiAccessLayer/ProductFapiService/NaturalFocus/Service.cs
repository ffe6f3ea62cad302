// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.NaturalFocus
{
    /// <summary>
    /// The NaturalFocus FAPI service.
    /// </summary>
    public static class Service
    {
        /// <summary>
        /// Service id, as listed in a device's FAPI contracts.
        /// </summary>
        public const int Id = 12;

        /// <summary>
        /// Service name.
        /// </summary>
        public const string Name = "NaturalFocus";
    }
}
