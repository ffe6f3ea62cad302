namespace Component.DigitalAssistant.Services;

/// <summary>
/// Changes queued for the next sync with the backend.
/// </summary>
public enum PendingChangesType
{
    DeletePatientData
}
