namespace Component.Contracts
{
    /// <summary>
    /// The app's usage-data tracking pipeline.
    /// </summary>
    public interface IDataTrackingService
    {
    }
}
