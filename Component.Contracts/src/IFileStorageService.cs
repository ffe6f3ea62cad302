namespace Component.Contracts
{
    /// <summary>
    /// Stores files where the user can reach them.
    /// </summary>
    public interface IFileStorageService
    {
        /// <summary>
        /// Writes the text to a file of the given name in the device's download folder.
        /// </summary>
        void StoreTextToDownloadFolder(string fileName, string text);
    }
}
