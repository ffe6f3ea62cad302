// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Shared.Abstractions.Models
{
    /// <summary>
    /// Conversions of <see cref="ReceiverSide"/>.
    /// </summary>
    public static class ReceiverSideExtensions
    {
        /// <summary>
        /// The side a single-side receiver addresses; receivers that address more than one side give Side.None.
        /// </summary>
        public static Side ToSide(this ReceiverSide receiverSide) => receiverSide switch
        {
            ReceiverSide.Left => Side.Left,
            ReceiverSide.Right => Side.Right,
            _ => Side.None
        };
    }
}
