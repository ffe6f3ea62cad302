// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Shared.Abstractions.Models
{
    /// <summary>
    /// Conversions of <see cref="Side"/>.
    /// </summary>
    public static class SideExtensions
    {
        /// <summary>
        /// The receiver side that addresses the given side alone; any other side addresses both.
        /// </summary>
        public static ReceiverSide ToReceiverSide(this Side side) => side switch
        {
            Side.Left => ReceiverSide.Left,
            Side.Right => ReceiverSide.Right,
            _ => ReceiverSide.Both
        };
    }
}
