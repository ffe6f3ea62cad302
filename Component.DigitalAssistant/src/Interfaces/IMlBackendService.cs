namespace Component.DigitalAssistant.Interfaces;

/// <summary>
/// The machine-learning backend the dialog may call.
/// </summary>
public interface IMlBackendService
{
}
