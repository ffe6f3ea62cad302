using Component.DigitalAssistant.Interfaces;

namespace DRALADEX.Core.Services.DigitalAssistant;

/// <summary>
/// The app's machine-learning backend of the dialog.
/// </summary>
public class MlBackendService : IMlBackendService
{
}
