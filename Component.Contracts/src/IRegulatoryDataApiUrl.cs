namespace Component.Contracts
{
    /// <summary>
    /// The absolute URL regulatory data is posted to.
    /// </summary>
    public interface IRegulatoryDataApiUrl
    {
        string GetRegulatoryDataPathToApi { get; }
    }
}
