namespace Component.Contracts.Models
{
    /// <summary>
    /// Direction of a volume change.
    /// </summary>
    public enum VolumeStatus
    {
        VolumeIncreased,
        VolumeDecreased
    }
}
