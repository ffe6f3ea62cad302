using System.Reflection;

namespace Component.AudioVideoCall.Services.Platform
{
    /// <summary>
    /// Service class for file related operations.
    /// </summary>
    public interface IFileService
    {
        /// <summary>
        /// Reads the content of the specified file.
        /// </summary>
        /// <param name="filePath">The file path which needs to read.</param>
        /// <returns>A string that contains text.</returns>
        string ReadFile(string filePath);

        /// <summary>
        /// Reads the content of the specified file.
        /// </summary>
        /// <param name="filePath">The file path which needs to read.</param>
        /// <param name="assembly">The type of the assembly where the JSON is located.</param>
        /// <returns>Assigns the value of a string type that contains text.</returns>
        string ReadFile(string filePath, Assembly assembly);
    }
}
