using System.Diagnostics.CodeAnalysis;
using DRALADEX.Core.DebugPages.Contracts;

namespace DRALADEX.Core.DebugPages.Services;

/// <summary>
/// Class that abstracts all of the file operations so that it is easier to mock them in unit test
/// </summary>
[ExcludeFromCodeCoverage]
public class FileSystemHelper : IFileSystemHelper
{
    public void DeleteFile(string path)
    {
        // File.Delete does not throw when the file is already missing.
        File.Delete(path);
    }

    public TextWriter CreateStreamWriter(string path)
    {
        // The caller owns and disposes the writer; an existing file at path is overwritten.
        return new StreamWriter(path);
    }

    public IEnumerable<string> GetFilesFromDirectory(string path, string searchPattern)
    {
        return Directory.GetFiles(path, searchPattern);
    }
}
