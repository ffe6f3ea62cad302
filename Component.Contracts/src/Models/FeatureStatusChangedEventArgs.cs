/*
 * Event arguments carrying the FeatureStatus passed to the constructor, exposed as a read-only
 * property.
 */
using System;

namespace Component.Contracts.Models
{
    public class FeatureStatusChangedEventArgs:EventArgs
    {
        public FeatureStatusChangedEventArgs(FeatureStatus status)
        {
            Status = status;
        }

        public FeatureStatus Status { get; }
    }
}
