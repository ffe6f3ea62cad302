namespace Component.Contracts.Models
{
    /// <summary>
    /// Kind of volume that changed.
    /// </summary>
    public enum VolumeType
    {
        GeneralVolume
    }
}
