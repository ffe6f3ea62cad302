/*
 * Contract for recording tracking events per context and sending collected data to a remote side.
 */
namespace Component.Consent.Abstraction;

using System.Threading.Tasks;
using Enum;
using Contracts.Models;

public interface IFeatureTrackingService
{
    Task TrackEvent(DataTrackingContext dataTrackingContext, DataTrackingEvent dataTrackingEvent);
    
    Task SendDataToRemote(bool forceSend);
}
