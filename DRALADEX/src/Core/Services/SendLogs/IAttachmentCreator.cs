namespace DRALADEX.Core.Services.SendLogs;

/// <summary>
/// AttachmentCreator of the app.
/// </summary>
public interface IAttachmentCreator
{
}
