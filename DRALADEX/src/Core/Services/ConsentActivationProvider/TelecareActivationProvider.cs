namespace DRALADEX.Core.Services.ConsentActivationProvider;

/// <summary>
/// TelecareActivationProvider of the app.
/// </summary>
public class TelecareActivationProvider
{
}
