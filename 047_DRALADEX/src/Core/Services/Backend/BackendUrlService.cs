using Component.Contracts;
using Component.Telecare.Chat.Services.Interfaces;

namespace DRALADEX.Core.Services.Backend;

/// <summary>
/// BackendUrlService of the app.
/// </summary>
public class BackendUrlService
{
}
