using Component.Contracts.Models;

namespace Component.Contracts
{
    /// <summary>
    /// Tells how the app was paired with the hearing-care professional.
    /// </summary>
    public interface IPairingTypeService
    {
        /// <summary>
        /// The pairing type of the current user.
        /// </summary>
        PairingType GetPairingType();
    }
}
