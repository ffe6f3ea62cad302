// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
using System.Globalization;

namespace FapiAccessLayer.ProductFapiConfiguration.NaturalFocus
{
    /// <summary>
    /// Steps of the strength preset of NaturalFocus 2.0; the device's number is the step.
    /// </summary>
    public class NaturalFocusStrengthPresetStep_2_0 : Step
    {
        public NaturalFocusStrengthPresetStep_2_0(int id)
            : base(id)
        {
        }

        /// <summary>
        /// The step with the given name; a step is named by its number.
        /// </summary>
        public static explicit operator NaturalFocusStrengthPresetStep_2_0(string name) => new(int.Parse(name, CultureInfo.InvariantCulture));
    }
}
