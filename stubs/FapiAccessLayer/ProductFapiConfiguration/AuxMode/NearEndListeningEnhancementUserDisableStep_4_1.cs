// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer.ProductFapiConfiguration.AuxMode
{
    /// <summary>
    /// Steps of the user disable of near end listening enhancement of AuxMode 4.1: Enabled (0), Disabled (1).
    /// </summary>
    public class NearEndListeningEnhancementUserDisableStep_4_1 : Step
    {
        /// <summary>
        /// Enabled.
        /// </summary>
        public static readonly NearEndListeningEnhancementUserDisableStep_4_1 Enabled = new(0);

        /// <summary>
        /// Disabled.
        /// </summary>
        public static readonly NearEndListeningEnhancementUserDisableStep_4_1 Disabled = new(1);

        public NearEndListeningEnhancementUserDisableStep_4_1(int id)
            : base(id, NameOf(id, "Enabled", "Disabled"))
        {
        }
    }
}
