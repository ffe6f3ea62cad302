using System;

namespace Component.Contracts
{
    /// <summary>
    /// Details of the connected hearing system.
    /// </summary>
    public interface IHearingAidContext
    {
        bool IsBinaural { get; set; }
        string MonauralSide { get; set; }
        string SerialNumberLeft { get; set; }
        string SerialNumberRight { get; set; }
        string ModelNameLeft { get; set; }
        string ModelNameRight { get; set; }
        string PlatformLeft { get; set; }
        string PlatformRight { get; set; }
        string ManufacturerName { get; set; }
        Version FirmwareVersionLeft { get; set; }
        Version FirmwareVersionRight { get; set; }

        /// <summary>
        /// Both platforms in one text.
        /// </summary>
        string PlatformString { get; }

        Version RulesetVersionLeft { get; set; }
        Version RulesetVersionRight { get; set; }
        string UniqueIdLeft { get; set; }
        string UniqueIdRight { get; set; }
        string FamilyLeft { get; set; }
        string FamilyRight { get; set; }
        Models.PairingType PairingType { get; set; }
        bool ConnectedToTelecare { get; set; }
    }
}
