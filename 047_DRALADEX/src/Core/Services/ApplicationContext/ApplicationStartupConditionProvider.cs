using Component.AudioVideoCall.Services.ApplicationContext;

namespace DRALADEX.Core.Services.ApplicationContext;

/// <summary>
/// ApplicationStartupConditionProvider of the app.
/// </summary>
public class ApplicationStartupConditionProvider
{
}
