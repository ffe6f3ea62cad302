using Component.Contracts.Models;

namespace DRALADEX.Core.Services.Extensions;

/// <summary>
/// What a pairing type means for the app's features.
/// </summary>
public static class PairingTypeExtensions
{
    /// <summary>
    /// Whether the hearing aids were paired through a telecare connection with a professional.
    /// </summary>
    public static bool IsTelecarePairing(this PairingType pairingType) =>
        pairingType is PairingType.Telecare or PairingType.MergePairing or PairingType.SubSessionPairing or PairingType.AsyncronousRemoteFittingUser;

    /// <summary>
    /// The pairing type as data collection reports it.
    /// </summary>
    public static string ToDataCollectionString(this PairingType pairingType) => pairingType.ToString();
}
