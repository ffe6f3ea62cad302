namespace Component.DigitalAssistant.Interfaces;

/// <summary>
/// The backend environment the assistant talks to.
/// </summary>
public interface IEnvironmentHandler
{
    Task<Component.Contracts.Models.Environment> GetCurrentEnvironment();
    Task SwitchEnvironment(Component.Contracts.Models.Environment environment);
}
