using Component.Contracts;

namespace DRALADEX.Core.Components.Contracts.Services;

/// <summary>
/// The app's registration of the components' data tracking contract.
/// </summary>
public class DataTrackingService : IDataTrackingService
{
}
