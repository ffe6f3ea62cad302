/*
 * Keeps colors per key in memory for the life of the instance. Retrieve falls back to the key's
 * DefaultColor until Set stores an override, and a later Set replaces it. Both methods return
 * tasks that have already completed.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Contracts.Models;

namespace Component.Core.Repositories
{
    public class ColorRepository : IColorRepository
    {
        private readonly IDictionary<ColorKey, Color> _colorDictionary = new Dictionary<ColorKey, Color>();

        public Task<Color> Retrieve(ColorKey key)
        {
            return Task.FromResult(_colorDictionary.ContainsKey(key) ? _colorDictionary[key] : key.DefaultColor);
        }

        public Task Set(ColorKey key, Color color)
        {
            _colorDictionary[key] = color;
            return Task.CompletedTask;
        }
    }
}
