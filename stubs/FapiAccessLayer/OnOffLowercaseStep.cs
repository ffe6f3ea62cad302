// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer
{
    /// <summary>
    /// Steps of an off/on parameter, named "off" (0) and "on" (1).
    /// </summary>
    public class OnOffLowercaseStep : BoolStep
    {
        /// <summary>
        /// Off.
        /// </summary>
        public static readonly OnOffLowercaseStep Off = new(0);

        /// <summary>
        /// On.
        /// </summary>
        public static readonly OnOffLowercaseStep On = new(1);

        public OnOffLowercaseStep(int id)
            : base(id, NameOf(id, "off", "on"))
        {
        }

        public static explicit operator OnOffLowercaseStep(bool on) => on ? On : Off;
    }
}
