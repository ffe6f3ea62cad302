using Microsoft.Maui.Controls.Internals;

namespace Component.Telecare.Connection.Tests;

/// <summary>
/// The platform's named font sizes ("Medium" and the like), which plain net10.0 lacks.
/// </summary>
public class NamedFontSizes : IFontNamedSizeService
{
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 12 + 2 * (int)size;
}
