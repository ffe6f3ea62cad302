using Component.Contracts;

namespace DRALADEX.Core.Services.Utilities;

/// <summary>
/// Stores files in the user's download folder.
/// </summary>
public class FileStorageService : IFileStorageService
{
    /// <summary>
    /// The download folder: "Downloads" in the user's home folder.
    /// </summary>
    public static string DownloadFolder =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");

    /// <inheritdoc />
    public void StoreTextToDownloadFolder(string fileName, string text)
    {
        Directory.CreateDirectory(DownloadFolder);
        File.WriteAllText(Path.Combine(DownloadFolder, fileName), text);
    }
}
