using Component.Branding.Abstractions.Constants;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.Telecare.Connection.Contracts;

namespace DRALADEX.Core.Services.Telecare.Connection;

/// <summary>
/// Ends the Telecare connection flow: leaves it when the user declines, and tells the flow which
/// connection way applies and whether the app is connected to Telecare already.
/// </summary>
public class TelecareConnectionFinalizer : ICancelTelecareConnectionService, ICheckTelecareStayConnected, IDefineTargetPageAfterCancelingTelecareConnection, IProceedAfterTelecareConnectionService
{
    private readonly IConsentService _consentService;
    private readonly IUserInterfaceService _userInterfaceService;
    private readonly IPairingTypeService _pairingTypeService;
    private readonly IBleHearingSystemProvider _bleHearingSystemProvider;

    /// <summary>
    /// Uses the Telecare consent, the pairing and the selected Bluetooth hearing aids.
    /// </summary>
    public TelecareConnectionFinalizer(IConsentService consentService, IUserInterfaceService userInterfaceService,
        IPairingTypeService pairingTypeService, IBleHearingSystemProvider bleHearingSystemProvider)
    {
        _consentService = consentService;
        _userInterfaceService = userInterfaceService;
        _pairingTypeService = pairingTypeService;
        _bleHearingSystemProvider = bleHearingSystemProvider;
    }

    /// <summary>
    /// Stores the Telecare consent as declined and continues to the remote control without
    /// Telecare.
    /// </summary>
    public async Task DeclineConsentAndNavigate()
    {
        await _consentService.UpdateConsent(ToggleFeatureConstantKeys.Telecare, ConsentStatus.Declined);
        await _userInterfaceService.NavigateToRemoteControl();
    }

    /// <summary>
    /// The serial numbers identify the wearer when Bluetooth hearing aids are selected.
    /// </summary>
    public bool ShouldDoSerialNumberPairing() => _bleHearingSystemProvider.BleHearingSystem is not null;

    /// <summary>
    /// Whether the app is paired with Telecare.
    /// </summary>
    public bool WasAlreadyPairedWithTelecare() => _pairingTypeService.GetPairingType() == PairingType.Telecare;
}
