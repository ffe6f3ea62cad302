namespace DRALADEX.Core.Services.ConsentActivationProvider;

/// <summary>
/// DigitalAssistantActivationProvider of the app.
/// </summary>
public class DigitalAssistantActivationProvider
{
}
