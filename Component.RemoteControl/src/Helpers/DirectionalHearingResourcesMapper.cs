/*
 * Turns directional hearing states, Slnf and IntelliZoom values, into a brand image name and a
 * localized display text. The constructor fills four lookup tables, two per enum. One table maps
 * each state to an image key and the other to a string resource key. The public methods look the
 * state up, then pass the key either to the branding service, which returns the image
 * asynchronously, or to the localization service, which returns the text synchronously.
 */
using Component.Branding.Abstractions;
using Component.Contracts;
using Component.RemoteControl.Contracts.Internals;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.RemoteControl.Helpers;

internal class DirectionalHearingResourcesMapper : IDirectionalHearingResourcesMapper
{
    /// <summary>
    /// Filled once by the constructor and only read afterwards; the null-forgiving operators in the
    /// getters depend on that.
    /// </summary>
    private Dictionary<IntelliZoom, string>? _intelliZoomStateToImageSourceMappingDictionary;
    private Dictionary<Slnf, string>? _slnfStateToImageSourceMappingDictionary;
    private Dictionary<IntelliZoom, string>? _intelliZoomStateToDisplayTextMappingDictionary;
    private Dictionary<Slnf, string>? _slnfStateToDisplayTextMappingDictionary;
    private readonly ILocalizationService _localizationService;
    private readonly IBrandingService _brandingService;

    public DirectionalHearingResourcesMapper(ILocalizationService localizationService, IBrandingService brandingService)
    {
        _localizationService = localizationService;
        _brandingService = brandingService;
        // Both tables must be built here, before any getter can run, because the getters
        // dereference them without a null check.
        InitializeStateToImageSource();
        InitializeStateToDisplayTextSource();
    }

    /// <summary>
    /// A value missing from the table makes the indexer throw KeyNotFoundException before the
    /// branding service is called. Whatever name branding resolves, null included, is returned
    /// unchanged.
    /// </summary>
    public Task<string?> GetImage(Slnf slnf)
    {
        return _brandingService.GetBrandImageName(_slnfStateToImageSourceMappingDictionary![slnf]);
    }

    public Task<string?> GetImage(IntelliZoom intelliZoom)
    {
        return _brandingService.GetBrandImageName(_intelliZoomStateToImageSourceMappingDictionary![intelliZoom]);
    }

    /// <summary>
    /// Two-step lookup: state to resource key, then key to localized text. For example, Slnf.Left
    /// gives "DH_Left_State", which the localization service translates. An unlisted value throws
    /// KeyNotFoundException.
    /// </summary>
    public string GetDisplayText(Slnf slnf)
    {
        var slnfStringResourceKey = _slnfStateToDisplayTextMappingDictionary![slnf];
        return _localizationService.GetLocalizedString(slnfStringResourceKey);
    }

    public string GetDisplayText(IntelliZoom intelliZoom)
    {
        var intelliZoomStringResourceKey = _intelliZoomStateToDisplayTextMappingDictionary![intelliZoom];
        return _localizationService.GetLocalizedString(intelliZoomStringResourceKey);
    }

    private void InitializeStateToImageSource()
    {
        // Covers ten IntelliZoom values; any other value has no image key.
        _intelliZoomStateToImageSourceMappingDictionary = new Dictionary<IntelliZoom, string>
        {
            { IntelliZoom.OmniDirectional1, "dh_omni_directional1" },
            { IntelliZoom.DirectionalMicrophoneStatic1, "dh_dir_mic_static1" },
            { IntelliZoom.DirectionalMicrophoneStatic2, "dh_dir_mic_static2" },
            { IntelliZoom.DirectionalMicrophoneStatic3, "dh_dir_mic_static3" },
            { IntelliZoom.DirectionalMicrophoneStaticAdaptive, "dh_dir_mic_static_adaptive" },
            { IntelliZoom.DirectionalMicrophoneAdaptive1, "dh_dir_mic_adaptive1" },
            { IntelliZoom.DirectionalMicrophoneAdaptive2, "dh_dir_mic_adaptive2" },
            { IntelliZoom.DirectionalMicrophoneAdaptive3, "dh_dir_mic_adaptive3" },
            { IntelliZoom.NarrowFocus1, "dh_narrow_focus1" },
            { IntelliZoom.NarrowFocus2, "dh_narrow_focus2" }
        };

        // Slnf.Front has no image key of its own and reuses the static adaptive directional
        // microphone key, so it shows the same picture as
        // IntelliZoom.DirectionalMicrophoneStaticAdaptive.
        _slnfStateToImageSourceMappingDictionary = new Dictionary<Slnf, string>
        {
            { Slnf.Back, "dh_back" },
            { Slnf.Front, "dh_dir_mic_static_adaptive" },
            { Slnf.Left, "dh_left" },
            { Slnf.Right, "dh_right" },
            { Slnf.Auto, "dh_auto" }
        };
    }

    private void InitializeStateToDisplayTextSource()
    {
        _intelliZoomStateToDisplayTextMappingDictionary = new Dictionary<IntelliZoom, string>
        {
            { IntelliZoom.OmniDirectional1, "DH_OmniDirectional1" },
            { IntelliZoom.DirectionalMicrophoneStatic1, "DH_DirMicStatic1" },
            { IntelliZoom.DirectionalMicrophoneStatic2, "DH_DirMicStatic2" },
            { IntelliZoom.DirectionalMicrophoneStatic3, "DH_DirMicStatic3" },
            { IntelliZoom.DirectionalMicrophoneStaticAdaptive, "DH_DirMicStaticAdaptive" },
            { IntelliZoom.DirectionalMicrophoneAdaptive1, "DH_DirMicAdaptive1" },
            { IntelliZoom.DirectionalMicrophoneAdaptive2, "DH_DirMicAdaptive2" },
            { IntelliZoom.DirectionalMicrophoneAdaptive3, "DH_DirMicAdaptive3" },
            { IntelliZoom.NarrowFocus1, "DH_NarrowFocus1" },
            { IntelliZoom.NarrowFocus2, "DH_NarrowFocus2" }
        };

        // Slnf.Front likewise reuses the static adaptive text key, so both states show the same
        // label. The other four Slnf keys all end in _State.
        _slnfStateToDisplayTextMappingDictionary = new Dictionary<Slnf, string>
        {
            { Slnf.Back, "DH_Back_State" },
            { Slnf.Front, "DH_DirMicStaticAdaptive" },
            { Slnf.Left, "DH_Left_State" },
            { Slnf.Right, "DH_Right_State" },
            { Slnf.Auto, "DH_Auto_State" }
        };
    }

}
