using Component.Branding.Abstractions;
using Component.Branding.Abstractions.ColorPalette;
using Component.Branding.Abstractions.Models;
using System.Collections.Generic;
using System.Dynamic;

namespace Component.Branding.Brands.PrivateLabel
{
    /// <summary>
    /// A private-label brand: its colours, features, palette and identity come from the label.
    /// </summary>
    public abstract class BasePrivateLabel : IBrand, IPrivateLabel
    {
        /// <inheritdoc />
        public abstract BrandInfo BrandInfo { get; }

        /// <inheritdoc />
        public abstract IDictionary<string, string> Colors { get; }

        /// <inheritdoc />
        public abstract IDictionary<string, bool> ToggleFeatures { get; }

        /// <inheritdoc />
        public abstract IColorPalette ColorPalette { get; }

        /// <inheritdoc />
        public ExpandoObject MetaData { get; } = new ExpandoObject();

        /// <summary>
        /// The label's class name, which is also its sub-brand setting.
        /// </summary>
        public string Name => GetType().Name;

        /// <summary>
        /// Adds or replaces a metadata entry.
        /// </summary>
        protected void AddMetaData(string key, object value)
        {
            ((IDictionary<string, object>)MetaData)[key] = value;
        }
    }
}
