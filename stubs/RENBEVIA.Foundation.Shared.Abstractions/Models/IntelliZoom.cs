// Stand-in for the hearing-aid SDK's RENBEVIA.Foundation.Shared.Abstractions (not served by any registry).
namespace RENBEVIA.Foundation.Shared.Abstractions.Models
{
    /// <summary>
    /// Directional microphone setting.
    /// </summary>
    public enum IntelliZoom
    {
        OmniDirectional1,
        DirectionalMicrophoneStatic1,
        DirectionalMicrophoneStatic2,
        DirectionalMicrophoneStatic3,
        DirectionalMicrophoneAdaptive1,
        DirectionalMicrophoneAdaptive2,
        DirectionalMicrophoneAdaptive3,
        DirectionalMicrophoneStaticAdaptive,
        NarrowFocus1,
        NarrowFocus2
    }
}
