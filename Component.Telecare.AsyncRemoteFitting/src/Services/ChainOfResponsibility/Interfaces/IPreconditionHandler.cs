using Component.Telecare.AsyncRemoteFitting.Models;

namespace Component.Telecare.AsyncRemoteFitting.Services.ChainOfResponsibility.Interfaces;

/// <summary>
/// One link of a precondition chain.
/// </summary>
public interface IPreconditionHandler
{
    /// <summary>
    /// Whether the link checks at all.
    /// </summary>
    bool CheckPrecondition { get; }

    /// <summary>
    /// The link run after this one passes.
    /// </summary>
    void SetNext(IPreconditionHandler next);

    /// <summary>
    /// Whether this link and the ones after it pass.
    /// </summary>
    Task<bool> Handle(PreconditionsContext preconditionsContext);
}
