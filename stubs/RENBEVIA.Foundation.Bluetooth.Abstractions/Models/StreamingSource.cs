// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Bluetooth.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Bluetooth.Abstractions.Models
{
    /// <summary>
    /// Source the hearing instruments stream from.
    /// </summary>
    public enum StreamingSource
    {
        Unknown,
        None,
        Idle,
        Inactive,
        Inconclusive,
        NoAudio,
        Fallback,
        AUX,
        TV,
        TvConversation,
        StreamingDevice,
        StreamingMedia,
        StreamingPhone,
        StreamingPhoneAudio,
        StreamingPhoneCall,
        StreamingAshaAmbient,
        StreamingAshaMedia,
        StreamingAshaPhoneCall,
        StreamingAshaRouteChange
    }
}
