namespace DRALADEX.Core.Services.Toolbar;

/// <summary>
/// ModifyToolbarService of the app.
/// </summary>
public interface IModifyToolbarService
{
}
