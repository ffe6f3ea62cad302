namespace Component.Wellbeing.Contracts.Models;

/// <summary>
/// Fixed values of the hearing aid's fit packets.
/// </summary>
public static class FitbitConstants
{
    /// <summary>
    /// Packet number of the first packet after the hearing aid starts.
    /// </summary>
    public const int PacketNumberForFirstPacket = 1;
}
