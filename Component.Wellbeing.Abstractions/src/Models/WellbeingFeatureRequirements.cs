/*
 * Plain settable flags and limits, with a theme that must be assigned and a brand set filled in
 * place.
 */
using System.Collections.Generic;
using System;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Component.Wellbeing.Abstractions.Models.Theming;

namespace Component.Wellbeing.Abstractions.Models
{
    /// <summary>
    /// Defines the feature's requested inputs for a platform.
    /// </summary>
    public class WellbeingFeatureRequirements
    {
        public Platform MinimumPlatform { get; set; }

        /// <summary>
        /// Starts null despite its non-nullable type, so it must be set before it is read.
        /// </summary>
        public WellbeingTheme WellbeingTheme { get; set; } = null!;

        /// <summary>
        /// Get-only and created empty; callers add brands to it, and adding a brand already present
        /// has no effect.
        /// </summary>
        public HashSet<Brand> SupportedBrandsIds { get; } = new HashSet<Brand>();

        public bool MotionSensor { get; set; }

        public Version? MinimumFirmwareVersion { get; set; }

        public bool IsDataReadoutProgressAvailable { get; set; }

        public bool IsDistanceAndCalorieTrackingAvailable { get; set; }
    }
}
