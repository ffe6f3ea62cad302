// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiConfiguration.AuxMode
{
    /// <summary>
    /// Steps of the microphone attenuation for telephone streaming of AuxMode 4.0; the device's number is the step.
    /// </summary>
    public class SbssMicAttenuationForTelephoneStreamingStep_4_0 : Step
    {
        public SbssMicAttenuationForTelephoneStreamingStep_4_0(int id)
            : base(id)
        {
        }

        public static explicit operator SbssMicAttenuationForTelephoneStreamingStep_4_0(int id) => new(id);
    }
}
