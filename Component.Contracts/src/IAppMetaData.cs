namespace Component.Contracts
{
    /// <summary>
    /// Facts about the app installation sent with collected data.
    /// </summary>
    public interface IAppMetaData
    {
        string SoftwareVersion { get; }
        string SoftwareIdentification { get; }
        string OsType { get; }
        string OsVersion { get; }
        string ConsenteeId { get; }
        string InstallationId { get; }
    }
}
