/*
 * Defines the myRemote unbranded private-label brand, which reuses the default private-label
 * palette, reports the Generic display id and takes its feature switches from
 * BaseUnbrandedPrivateLabel, forcing Telecare, ZoomAndRelax and Wellbeing off.
 */
using Component.Branding.Abstractions.Constants;
using Component.Branding.Abstractions.Models;
using Component.Branding.Brands.ColorPalettes.PrivateLabel;
using System.Collections.Generic;
using System.Linq;

namespace Component.Branding.Brands.PrivateLabel
{
    /// <summary>
    /// my remote.
    /// </summary>
    public class myRemote : BaseUnbrandedPrivateLabel
    {
        #region Members

        /// <inheritdoc />
        public override Abstractions.ColorPalette.IColorPalette ColorPalette => DefaultPrivateLabelPalette.ColorPalette;

        /// <inheritdoc />
        public override BrandInfo BrandInfo => new BrandInfo
        {
            BrandIdentifier = 3,
            DisplayId = Abstractions.Enums.BrandDisplayId.Generic,
            AppRecord = 5,
            BrandDisplayName = "myRemote"
        };

        /// <inheritdoc />
        public override IDictionary<string, bool> ToggleFeatures
        {
            // Each read starts again from the base switches, so later base changes flow through
            // for every key except the three forced below.
            get
            {
                // ToDictionary copies the base entries into a new dictionary, so the assignments
                // below never change the object the base getter returned.
                var toggleFeatures = base.ToggleFeatures.ToDictionary(entry => entry.Key, entry => entry.Value);
                // Indexer assignment adds the key if the base lacks it and overwrites it
                // otherwise, so all three keys end up false either way.
                toggleFeatures[ToggleFeatureConstantKeys.Telecare] = false;
                toggleFeatures[ToggleFeatureConstantKeys.ZoomAndRelax] = false;
                toggleFeatures[ToggleFeatureConstantKeys.Wellbeing] = false;

                return toggleFeatures;
            }
        }

        #endregion
    }
}
