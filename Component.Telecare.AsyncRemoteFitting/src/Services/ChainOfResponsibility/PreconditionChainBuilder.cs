/*
 * Builds a singly linked precondition chain in the order its With methods are called. Each With
 * method creates one handler with checkPrecondition true and the builder's injected services,
 * appends it at the tail and returns the builder for fluent calls. Build hands back the head and
 * clears it, so the next series of With calls starts a fresh chain on the same builder instance.
 * Build with no prior With call returns null.
 */
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility;
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility.Interfaces;
using Component.Contracts;
using Component.Telecare.AsyncRemoteFitting.Interfaces;
using Component.Telecare.AsyncRemoteFitting.Utils;
using Component.Consent.Abstraction;
using Microsoft.Extensions.Logging;
using Component.HearingAidConnection.Abstractions;

namespace Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility;

public class PreconditionChainBuilder : IPreconditionChainBuilder
{
    /// <summary>
    /// The head is what Build returns. The tail is the last appended handler, kept so each append
    /// links in one step without walking the chain.
    /// </summary>
    private IPreconditionHandler? _headPreconditionHandler;
    private IPreconditionHandler? _tailPreconditionHandler;
    private readonly IBleHearingSystemProvider _bleHearingSystemProvider;
    private readonly ILoggerFactory _loggerFactory;
    private readonly IAsyncWebClient _asyncWebClient;
    private readonly IFapiRequestDataDeserializer _fapiRequestDataDeserializer;
    private readonly IPairingTypeService _pairingTypeService;
    private readonly IConsentService _consentService;
    private readonly IAsyncFittingDataCollectionService _asyncFittingDataCollectionService;

    public PreconditionChainBuilder(
        IBleHearingSystemProvider bleHearingSystemProvider,
        ILoggerFactory loggerFactory,
        IFapiRequestDataDeserializer fapiRequestDataDeserializer,
        IAsyncWebClient asyncWebClient,
        IPairingTypeService pairingTypeService,
        IAsyncFittingDataCollectionService asyncFittingDataCollectionService,
        IConsentService consentService
        )
    {
        _bleHearingSystemProvider = bleHearingSystemProvider;
        _loggerFactory = loggerFactory;
        _fapiRequestDataDeserializer = fapiRequestDataDeserializer;
        _asyncWebClient = asyncWebClient;
        _pairingTypeService = pairingTypeService;
        _asyncFittingDataCollectionService = asyncFittingDataCollectionService;
        _consentService = consentService;
    }

    public IPreconditionChainBuilder WithFittingDownloadPrecondition()
    {
        // Every With method creates a new handler instance, so no handler is ever linked into two
        // chains.
        var handler = new FittingDownloadPreConditionHandler(checkPrecondition: true, _asyncWebClient, _asyncFittingDataCollectionService, _loggerFactory.CreateLogger<FittingDownloadPreConditionHandler>());
        AddHandler(handler);
        return this;
    }

    public IPreconditionChainBuilder WithTelecareConnectionPrecondition()
    {
        var handler = new TelecareConnectionPreconditionHandler(checkPrecondition: true, _pairingTypeService, _loggerFactory.CreateLogger<TelecareConnectionPreconditionHandler>(), _consentService);
        AddHandler(handler);
        return this;
    }

    public IPreconditionChainBuilder WithFittingSerializationPrecondition()
    {
        var handler = new FittingSerializationPreConditionHandler(checkPrecondition: true, _fapiRequestDataDeserializer, _asyncFittingDataCollectionService, _loggerFactory.CreateLogger<FittingSerializationPreConditionHandler>());
        AddHandler(handler);
        return this;
    }

    public IPreconditionChainBuilder WithBatteryPercentagePrecondition()
    {
        var handler = new BatteryPercentagePreconditionHandler(checkPrecondition: true, _bleHearingSystemProvider, _loggerFactory.CreateLogger<BatteryPercentagePreconditionHandler>());
        AddHandler(handler);
        return this;
    }

    public IPreconditionChainBuilder WithSidesPrecondition()
    {
        var handler = new SidesPreconditionHandler(checkPrecondition: true, _bleHearingSystemProvider, _loggerFactory.CreateLogger<SidesPreconditionHandler>());
        AddHandler(handler);
        return this;
    }

    public IPreconditionChainBuilder WithHearingAidsConnectionPrecondition()
    {
        var handler = new HearingAidsConnectionPreconditionHandler(checkPrecondition: true, _bleHearingSystemProvider, _loggerFactory.CreateLogger<HearingAidsConnectionPreconditionHandler>());
        AddHandler(handler);
        return this;
    }

    public IPreconditionChainBuilder WithSerialNumberPreconditionHandler()
    {
        var handler = new SerialNumberPreconditionHandler(checkPrecondition: true, _bleHearingSystemProvider, _loggerFactory.CreateLogger<SerialNumberPreconditionHandler>());
        AddHandler(handler);
        return this;
    }

    public IPreconditionHandler Build()
    {
        // For example, WithA, WithB then Build returns A with A's next set to B. A following WithC
        // sees a null head and makes C both head and tail, so B's next is never touched. The stale
        // tail is harmless because AddHandler reads it only when the head is set.
        var headHandler = _headPreconditionHandler;
        _headPreconditionHandler = null;
        return headHandler;
    }

    /// <summary>
    /// Head and tail are always assigned together, so a non-null head implies a non-null tail. The
    /// nullable warning suppressed below relies on that rule.
    /// </summary>
    private void AddHandler(IPreconditionHandler preconditionHandler)
    {
        if (_headPreconditionHandler != null)
        {
#pragma warning disable CS8602 // Dereference of a possibly null reference.
            _tailPreconditionHandler.SetNext(preconditionHandler);
#pragma warning restore CS8602 // Dereference of a possibly null reference.
            _tailPreconditionHandler = preconditionHandler;
        }
        else
        {
            _headPreconditionHandler = preconditionHandler;
            _tailPreconditionHandler = _headPreconditionHandler;
        }
    }
}
