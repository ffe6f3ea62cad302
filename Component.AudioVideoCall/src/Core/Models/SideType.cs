/*
 * Which hearing instrument sides apply: Left, Right, Both or None.
 */
namespace Component.AudioVideoCall.Core.Models
{
    public enum SideType
    {
        Left,
        Right,
        Both,
        None
    }
}
