/*
 * Puts file deletion, text-writer creation and pattern-based directory listing behind an interface
 * so callers can substitute them.
 */
namespace DRALADEX.Core.DebugPages.Contracts;

public interface IFileSystemHelper
{
    void DeleteFile(string path);

    TextWriter CreateStreamWriter(string path);

    IEnumerable<string> GetFilesFromDirectory(string path, string searchPattern);
}
