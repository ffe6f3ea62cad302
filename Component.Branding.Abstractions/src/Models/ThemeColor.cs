using System.Drawing;
using System.Globalization;

namespace Component.Branding.Abstractions.Models
{
    /// <summary>
    /// A colour written as "#RRGGBB" or "#AARRGGBB".
    /// </summary>
    public class ThemeColor
    {
        private readonly uint _argb;

        public ThemeColor(string hex)
        {
            var digits = hex.TrimStart('#');
            _argb = uint.Parse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            if (digits.Length == 6)
            {
                _argb |= 0xFF000000;
            }
        }

        public static explicit operator Color(ThemeColor themeColor)
        {
            return Color.FromArgb(unchecked((int)themeColor._argb));
        }
    }
}
