namespace DRALADEX.Core.Services.SendLogs;

/// <summary>
/// ZipFileAttachmentCreator of the app.
/// </summary>
public class ZipFileAttachmentCreator : IAttachmentCreator
{
}
