namespace DRALADEX.Navigation.Services;

/// <summary>
/// The platform's navigation between pages of one type bound to view models of one base type.
/// </summary>
public interface IPlatformNavigation<TPage, TViewModel>
{
}
