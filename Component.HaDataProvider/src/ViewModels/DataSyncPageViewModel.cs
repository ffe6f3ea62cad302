namespace Component.HaDataProvider.ViewModels;

/// <summary>
/// View model of the wearing-time data sync page (<see cref="Utils.NavigationConstants.DataSyncPage"/>).
/// </summary>
public class DataSyncPageViewModel
{
}
