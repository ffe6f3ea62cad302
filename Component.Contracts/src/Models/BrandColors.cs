/*
 * Holds primary and accent brand colors, each stored as an int.
 */
namespace Component.Contracts.Models
{
    public class BrandColors
    {
        public int ColorPrimaryHex { get; set; }
        public int ColorAccentHex { get; set; }
    }
}
