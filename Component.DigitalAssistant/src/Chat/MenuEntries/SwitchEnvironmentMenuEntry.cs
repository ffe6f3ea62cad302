using Component.DigitalAssistant.Interfaces;
using Environment = Component.Contracts.Models.Environment;

namespace Component.DigitalAssistant.Chat.MenuEntries;

/// <summary>
/// Debug entry that points the assistant at another backend environment; checked when it is the current one.
/// </summary>
public class SwitchEnvironmentMenuEntry : MenuEntry
{
    private readonly IEnvironmentHandler _environmentHandler;
    private readonly Environment _environment;

    public SwitchEnvironmentMenuEntry(IEnvironmentHandler environmentHandler, Environment environment) : base($"Switch to {environment}")
    {
        _environmentHandler = environmentHandler;
        _environment = environment;
    }

    public override async Task<bool> Invoke()
    {
        await _environmentHandler.SwitchEnvironment(_environment);
        return true;
    }

    public override async Task<bool> IsEnabled()
    {
        return await _environmentHandler.GetCurrentEnvironment() == _environment;
    }
}
