/*
 * Per-side, per-program record of boolean feature flags for a simulated hearing system. It is
 * fetched through IIsSupportedRepository.Get by hearing system Id, side and program, and
 * Repository.GetSupportMatrix passes it on to subclasses. Every flag is false in a new instance,
 * so a freshly constructed record reports no feature as supported until the flags are set.
 */
using System.Diagnostics.CodeAnalysis;
#pragma warning disable CS8618

namespace Component.HearingAidSimulation.Abstraction.Entities;

[ExcludeFromCodeCoverage]
public class IsSupportedEntity : ProgramBoundEntity
{
    public bool PlatformSupported { get; set; }

    public bool VolumeSupported { get; set; }

    public bool AcousticAddressSupported { get; set; }

    public bool RuleSetVersionSupported { get; set; }

    public bool TinnitusSupported { get; set; }

    public bool BabyBoomerSupported { get; set; }
    public bool FirmwareSupported { get; set; }

    public bool IntelliZoomSupported { get; set; }

    public bool MaskModeSupported { get; set; }

    public bool NeleSupported { get; set; }

    public bool SlnfSupported { get; set; }

    public bool SoundBalanceSupported { get; set; }

    public bool TempHearingAidSettingsSupported { get; set; }
    public bool CrosVolumeSupported { get; set; }
    public bool CustomProgramNamesSupported { get; set; }
    public bool CallControlSupported { get; set; }
}
