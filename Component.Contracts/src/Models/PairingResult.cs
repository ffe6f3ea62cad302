namespace Component.Contracts.Models
{
    /// <summary>
    /// Outcome of pairing with hearing aids.
    /// </summary>
    public class PairingResult
    {
    }
}
