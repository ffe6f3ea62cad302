// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Shared.Abstractions.Models
{
    /// <summary>
    /// Hearing instruments a write is addressed to.
    /// </summary>
    public enum ReceiverSide
    {
        Left,
        Right,
        Pair,
        Both = Pair,
        MasterSide,
        Fitted,
        FittedReceiver
    }
}
