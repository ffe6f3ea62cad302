// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiConfiguration.AuxMode
{
    /// <summary>
    /// Steps of the microphone attenuation for audio streaming of AuxMode 4.1; the device's number is the step.
    /// </summary>
    public class SbssMicAttenuationForAudioStreamingStep_4_1 : Step
    {
        public SbssMicAttenuationForAudioStreamingStep_4_1(int id)
            : base(id)
        {
        }

        public static explicit operator SbssMicAttenuationForAudioStreamingStep_4_1(int id) => new(id);
    }
}
