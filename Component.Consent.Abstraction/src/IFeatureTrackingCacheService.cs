/*
 * Contract for a per-feature-key store of tracking events: save one, read all back, or clear all.
 */
namespace Component.Consent.Abstraction;

using System.Collections.Generic;
using System.Threading.Tasks;
using Contracts.Models;

public interface IFeatureTrackingCacheService
{
    Task Save(string featureKey, DataTrackingEvent dataTrackingEvent);
    
    Task<IEnumerable<DataTrackingEvent>> RetrieveAll(string featureKey);
    
    Task ClearAll(string featureKey);
}
