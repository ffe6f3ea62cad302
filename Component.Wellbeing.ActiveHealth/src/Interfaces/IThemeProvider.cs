/*
 * Exposes the active IColorMapping palette as a read-only property.
 */
namespace Component.Wellbeing.ActiveHealth.Interfaces
{
    public interface IThemeProvider
    {
        IColorMapping ActiveColorMapping { get; }
    }
}
