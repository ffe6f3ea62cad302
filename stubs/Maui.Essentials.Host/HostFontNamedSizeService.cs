// Stand-in for the platform side of MAUI's named font sizes, which plain net10.0 lacks (the host supplies it).
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;

namespace Maui.Essentials.Host
{
    /// <summary>
    /// The point sizes of the named font sizes (Micro, Small, Medium, ...), as a phone shows them.
    /// </summary>
    public class HostFontNamedSizeService : IFontNamedSizeService
    {
        /// <inheritdoc />
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 14,
            NamedSize.Medium => 17,
            NamedSize.Large => 22,
            NamedSize.Body => 16,
            NamedSize.Caption => 12,
            NamedSize.Header => 96,
            NamedSize.Title => 24,
            NamedSize.Subtitle => 16,
            _ => 14
        };
    }
}
