using System.Drawing;
using System.Threading.Tasks;
using Component.Contracts.Models;

namespace Component.Contracts
{
    /// <summary>
    /// Colours set per component key, falling back to the key's default.
    /// </summary>
    public interface IColorRepository
    {
        Task<Color> Retrieve(ColorKey key);
        Task Set(ColorKey key, Color color);
    }
}
