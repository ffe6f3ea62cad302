using Component.Branding.Abstractions.Enums;

namespace Component.Branding.Abstractions.Models
{
    /// <summary>
    /// A brand's identity.
    /// </summary>
    public class BrandInfo
    {
        public int BrandIdentifier { get; set; }

        public BrandDisplayId? DisplayId { get; set; }

        /// <summary>
        /// The app record the brand belongs to.
        /// </summary>
        public int AppRecord { get; set; }

        public string BrandDisplayName { get; set; }
    }
}
