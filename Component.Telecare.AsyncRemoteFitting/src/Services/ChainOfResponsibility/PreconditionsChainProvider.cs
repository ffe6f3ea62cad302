/*
 * Defines two fixed precondition orders on one shared builder: the hearing-aid chain (sides,
 * connection, serial number, battery) and the fitting chain (Telecare, download, serialization).
 * Sharing is safe only because Build resets the builder's head after each chain. Order matters:
 * the sides check runs before the connection step iterates Sides. The Telecare check runs before
 * any download happens.
 */
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility;
using Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility.Interfaces;

namespace Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility;

public class PreconditionsChainProvider : IPreconditionsChainProvider
{
    private readonly IPreconditionChainBuilder _preconditionsChainBuilder;

    public PreconditionsChainProvider(IPreconditionChainBuilder preconditionsChainBuilder)
    {
        _preconditionsChainBuilder = preconditionsChainBuilder;
    }

    public IPreconditionHandler CreateHearingAidsPreconditionsChain()
    {
        return _preconditionsChainBuilder
            .WithSidesPrecondition()
            .WithHearingAidsConnectionPrecondition()
            .WithSerialNumberPreconditionHandler()
            .WithBatteryPercentagePrecondition()
            .Build();
    }
    public IPreconditionHandler CreateFittingPreconditionsChain()
    {
        return _preconditionsChainBuilder
            .WithTelecareConnectionPrecondition()
            .WithFittingDownloadPrecondition()
            .WithFittingSerializationPrecondition()
            .Build();
    }
}
