namespace DRALADEX.Core.Services.Permission;

/// <summary>
/// PermissionIntentViewModelHolder of the app.
/// </summary>
public class PermissionIntentViewModelHolder : IPermissionIntentViewModelHolder
{
}
