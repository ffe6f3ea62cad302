using System.Drawing;

namespace Component.Contracts.Models
{
    /// <summary>
    /// Identifies a component colour; keys built alike are equal, so a fresh key finds a stored colour.
    /// </summary>
    public record ColorKey(string ComponentName, string Name, Color DefaultColor);
}
