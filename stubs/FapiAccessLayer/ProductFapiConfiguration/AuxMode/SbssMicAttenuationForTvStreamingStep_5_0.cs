// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiConfiguration.AuxMode
{
    /// <summary>
    /// Steps of the microphone attenuation for tv streaming of AuxMode 5.0; the device's number is the step.
    /// </summary>
    public class SbssMicAttenuationForTvStreamingStep_5_0 : Step
    {
        public SbssMicAttenuationForTvStreamingStep_5_0(int id)
            : base(id)
        {
        }

        public static explicit operator SbssMicAttenuationForTvStreamingStep_5_0(int id) => new(id);
    }
}
