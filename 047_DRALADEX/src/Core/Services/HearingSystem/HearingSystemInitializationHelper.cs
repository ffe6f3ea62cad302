using Component.AudioVideoCall.Services.Utilities;

namespace DRALADEX.Core.Services.HearingSystem;

/// <summary>
/// HearingSystemInitializationHelper of the app.
/// </summary>
public class HearingSystemInitializationHelper
{
}
