namespace Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility.Interfaces;

/// <summary>
/// The two precondition chains of a remote fitting.
/// </summary>
public interface IPreconditionsChainProvider
{
    /// <summary>
    /// Sides, connection, serial numbers and battery of the hearing aids.
    /// </summary>
    IPreconditionHandler CreateHearingAidsPreconditionsChain();

    /// <summary>
    /// Telecare connection, download and parsing of the fitting file.
    /// </summary>
    IPreconditionHandler CreateFittingPreconditionsChain();
}
