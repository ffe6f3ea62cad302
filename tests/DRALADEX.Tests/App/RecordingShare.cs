using Microsoft.Maui.ApplicationModel.DataTransfer;

namespace DRALADEX.Tests.App;

/// <summary>
/// The platform's share sheet: records the requests and the shared file's text at that moment (null
/// when the share service's background clean-up already removed the file).
/// </summary>
internal sealed class RecordingShare : IShare
{
    public List<(ShareFileRequest Request, string Text)> FileRequests { get; } = new();

    public Task RequestAsync(ShareTextRequest request) => throw new NotSupportedException();

    public Task RequestAsync(ShareFileRequest request)
    {
        FileRequests.Add((request, File.Exists(request.File.FullPath) ? File.ReadAllText(request.File.FullPath) : null));
        return Task.CompletedTask;
    }

    public Task RequestAsync(ShareMultipleFilesRequest request) => throw new NotSupportedException();
}
