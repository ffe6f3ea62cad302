// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer
{
    /// <summary>
    /// Steps of a no/yes parameter, named "No" (0) and "Yes" (1).
    /// </summary>
    public class YesNoStep : BoolStep
    {
        /// <summary>
        /// No.
        /// </summary>
        public static readonly YesNoStep No = new(0);

        /// <summary>
        /// Yes.
        /// </summary>
        public static readonly YesNoStep Yes = new(1);

        public YesNoStep(int id)
            : base(id, NameOf(id, "No", "Yes"))
        {
        }
    }
}
