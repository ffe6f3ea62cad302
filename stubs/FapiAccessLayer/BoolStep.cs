// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer
{
    /// <summary>
    /// A step of a two-state parameter: number 0 is false, any other number true.
    /// </summary>
    public class BoolStep : Step
    {
        public BoolStep(int id)
            : base(id)
        {
        }

        protected BoolStep(int id, string name)
            : base(id, name)
        {
        }

        public static implicit operator bool(BoolStep step) => step.ToBool();

        /// <summary>
        /// Whether the step is the true state.
        /// </summary>
        public bool ToBool() => ID != 0;
    }
}
