/*
 * Precondition step that passes only when the current pairing type is Telecare and consent for the
 * Telecare feature key is Consented. Both values are fetched before the check, so consent is
 * queried even when pairing already fails. Failure sets ErrorType.TelecareNotEnabled and logs only
 * the pairing type, not the consent status. Nothing is caught, so exceptions from either service
 * propagate out of Handle.
 */
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility;
using Component.Telecare.AsyncRemoteFitting.Models;
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility.Interfaces;
using Component.Contracts;
using Microsoft.Extensions.Logging;
using Component.Contracts.Models;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;

namespace Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility;

public class TelecareConnectionPreconditionHandler : IPreconditionHandler
{
    private IPreconditionHandler? _next;
    private readonly IPairingTypeService _pairingTypeService;
    private readonly ILogger<TelecareConnectionPreconditionHandler> _logger;
    private readonly IConsentService _consentService;
    /// <summary>
    /// Feature key passed to the consent service when asking for the Telecare consent status.
    /// </summary>
    private const string TelecareFeatureKeyName = "Telecare";

    public bool CheckPrecondition { get; }

    public TelecareConnectionPreconditionHandler(bool checkPrecondition, IPairingTypeService pairingTypeService, ILogger<TelecareConnectionPreconditionHandler> logger, IConsentService consentService)
    {
        CheckPrecondition = checkPrecondition;
        _logger = logger;
        _consentService = consentService;
        _pairingTypeService = pairingTypeService;
    }

    public void SetNext(IPreconditionHandler next)
    {
        _next = next;
    }
    public async Task<bool> Handle(PreconditionsContext preconditionsContext)
    {
        if (preconditionsContext is null)
            return false;
        if (CheckPrecondition == false)
            return await (_next?.Handle(preconditionsContext) ?? Task.FromResult(true));

        var pairingType = _pairingTypeService.GetPairingType();
        var consentStatus = await _consentService.GetConsentStatus(TelecareFeatureKeyName);

        // Either condition alone fails the check. For example, Telecare pairing with any consent
        // status other than Consented returns false, as does Consented with any other pairing
        // type.
        if (pairingType is not PairingType.Telecare || consentStatus != ConsentStatus.Consented)
        {
            preconditionsContext.ErrorType = ErrorType.TelecareNotEnabled;
            _logger.LogError("Telecare async remote fitting - Telecare connection precondition failed. Current Pairing is: {currentPairingType}", pairingType);
            return false;
        }
        return await (_next?.Handle(preconditionsContext) ?? Task.FromResult(true));
    }
}
