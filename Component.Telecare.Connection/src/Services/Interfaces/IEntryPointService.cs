namespace Component.Telecare.Connection.Services.Interfaces;

/// <summary>
/// Makes a new connection the strategy's way.
/// </summary>
public interface IEntryPointService
{
    Task Start(IConnectionWaySpecificStrategy specificStrategy);
}
