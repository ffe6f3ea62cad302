/*
 * Display data for an Hcp: a name and an image endpoint string.
 */
namespace Component.AudioVideoCall.Core.Models
{
    public class HcpDetails
    {
        public string Name { get; set; }
        public string ImageEndpoint { get; set; }
    }
}
