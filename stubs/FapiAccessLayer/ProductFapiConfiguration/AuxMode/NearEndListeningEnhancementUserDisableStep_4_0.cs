// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiConfiguration.AuxMode
{
    /// <summary>
    /// Steps of the user disable of near end listening enhancement of AuxMode 4.0: Enabled (0), Disabled (1).
    /// </summary>
    public class NearEndListeningEnhancementUserDisableStep_4_0 : Step
    {
        /// <summary>
        /// Enabled.
        /// </summary>
        public static readonly NearEndListeningEnhancementUserDisableStep_4_0 Enabled = new(0);

        /// <summary>
        /// Disabled.
        /// </summary>
        public static readonly NearEndListeningEnhancementUserDisableStep_4_0 Disabled = new(1);

        public NearEndListeningEnhancementUserDisableStep_4_0(int id)
            : base(id, NameOf(id, "Enabled", "Disabled"))
        {
        }
    }
}
