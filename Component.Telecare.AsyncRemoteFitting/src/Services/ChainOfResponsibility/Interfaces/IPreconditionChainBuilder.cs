namespace Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility.Interfaces;

/// <summary>
/// Builds a precondition chain in the order the links are added.
/// </summary>
public interface IPreconditionChainBuilder
{
    IPreconditionChainBuilder WithFittingDownloadPrecondition();

    IPreconditionChainBuilder WithTelecareConnectionPrecondition();

    IPreconditionChainBuilder WithFittingSerializationPrecondition();

    IPreconditionChainBuilder WithBatteryPercentagePrecondition();

    IPreconditionChainBuilder WithSidesPrecondition();

    IPreconditionChainBuilder WithHearingAidsConnectionPrecondition();

    IPreconditionChainBuilder WithSerialNumberPreconditionHandler();

    /// <summary>
    /// The first link of the chain.
    /// </summary>
    IPreconditionHandler Build();
}
