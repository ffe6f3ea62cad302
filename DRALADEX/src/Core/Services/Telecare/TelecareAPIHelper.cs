using DRALADEX.Core.Services.Telecare.Interfaces;

namespace DRALADEX.Core.Services.Telecare;

/// <summary>
/// TelecareAPIHelper of the app.
/// </summary>
public class TelecareAPIHelper : ITelecareAPIHelper
{
}
