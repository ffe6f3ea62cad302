using System;

namespace Component.Contracts
{
    /// <summary>
    /// Details of the connected hearing system.
    /// </summary>
    public interface IHearingAidContext
    {
        bool IsBinaural { get; }
        string MonauralSide { get; set; }
        string SerialNumberLeft { get; }
        string SerialNumberRight { get; }
        string ModelNameLeft { get; }
        string ModelNameRight { get; }
        string PlatformLeft { get; }
        string PlatformRight { get; }
        string ManufacturerName { get; }
        Version FirmwareVersionLeft { get; }
        Version FirmwareVersionRight { get; }
    }
}
