// Stand-in for the platform side of MAUI Essentials, which throws on plain net10.0 (the host supplies it).
using Microsoft.Maui.Storage;

namespace Maui.Essentials.Host
{
    /// <summary>
    /// App folders below a root folder, and app package files read from the package folder.
    /// </summary>
    public class HostFileSystem : IFileSystem
    {
        private readonly string _packageDirectory;

        public HostFileSystem(string rootDirectory, string packageDirectory)
        {
            _packageDirectory = packageDirectory;
            CacheDirectory = Directory.CreateDirectory(Path.Combine(rootDirectory, "cache")).FullName;
            AppDataDirectory = Directory.CreateDirectory(Path.Combine(rootDirectory, "files")).FullName;
        }

        public string CacheDirectory { get; }

        public string AppDataDirectory { get; }

        public Task<Stream> OpenAppPackageFileAsync(string filename)
        {
            return Task.FromResult<Stream>(File.OpenRead(Path.Combine(_packageDirectory, filename)));
        }

        public Task<bool> AppPackageFileExistsAsync(string filename)
        {
            return Task.FromResult(File.Exists(Path.Combine(_packageDirectory, filename)));
        }
    }
}
