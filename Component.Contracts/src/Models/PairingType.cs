namespace Component.Contracts.Models
{
    /// <summary>
    /// How the app was paired with the hearing-care professional.
    /// </summary>
    public enum PairingType
    {
        Ble,
        Telecare,
        EmergencyDataPairing,
        MergePairing,
        SubSessionPairing,
        AsyncronousRemoteFittingUser
    }
}
