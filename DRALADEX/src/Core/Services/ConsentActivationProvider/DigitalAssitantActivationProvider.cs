namespace DRALADEX.Core.Services.ConsentActivationProvider;

/// <summary>
/// DigitalAssitantActivationProvider of the app.
/// </summary>
public class DigitalAssitantActivationProvider
{
}
