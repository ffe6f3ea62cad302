// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiService.OwnVoiceDetection
{
    /// <summary>
    /// The OwnVoiceDetection FAPI service.
    /// </summary>
    public static class Service
    {
        /// <summary>
        /// Service id, as listed in a device's FAPI contracts.
        /// </summary>
        public const int Id = 14;

        /// <summary>
        /// Service name.
        /// </summary>
        public const string Name = "OwnVoiceDetection";
    }
}
