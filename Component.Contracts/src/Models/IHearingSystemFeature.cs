/*
 * Contract exposing a feature's current FeatureStatus and an event carrying
 * FeatureStatusChangedEventArgs.
 */
using Component.Contracts.Models;
using System;

namespace Component.Contracts.Models
{
    public interface IHearingSystemFeature
    {
        FeatureStatus Status { get; }

        event EventHandler<FeatureStatusChangedEventArgs> StatusChanged;
    }
}
