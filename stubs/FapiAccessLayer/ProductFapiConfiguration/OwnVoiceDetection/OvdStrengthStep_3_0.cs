// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using System.Globalization;

namespace FapiAccessLayer.ProductFapiConfiguration.OwnVoiceDetection
{
    /// <summary>
    /// Steps of the own voice detection strength of OwnVoiceDetection 3.0; the device's number is the step.
    /// </summary>
    public class OvdStrengthStep_3_0 : Step
    {
        public OvdStrengthStep_3_0(int id)
            : base(id)
        {
        }

        /// <summary>
        /// The step with the given name; a step is named by its number.
        /// </summary>
        public static explicit operator OvdStrengthStep_3_0(string name) => new(int.Parse(name, CultureInfo.InvariantCulture));
    }
}
