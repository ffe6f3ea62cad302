namespace DRALADEX.Core.Services.Permission;

/// <summary>
/// PermissionIntentViewModelHolder of the app.
/// </summary>
public interface IPermissionIntentViewModelHolder
{
}
