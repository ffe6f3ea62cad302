// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiConfiguration.AuxMode
{
    /// <summary>
    /// Steps of the microphone attenuation for audio streaming of AuxMode 6.0; the device's number is the step.
    /// </summary>
    public class SbssMicAttenuationForAudioStreamingStep_6_0 : Step
    {
        public SbssMicAttenuationForAudioStreamingStep_6_0(int id)
            : base(id)
        {
        }

        public static explicit operator SbssMicAttenuationForAudioStreamingStep_6_0(int id) => new(id);
    }
}
