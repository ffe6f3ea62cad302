namespace DRALADEX.Core.Services.HearingSystem;

/// <summary>
/// AcousticCommandIssueCallback of the app.
/// </summary>
public interface IAcousticCommandIssueCallback
{
}
