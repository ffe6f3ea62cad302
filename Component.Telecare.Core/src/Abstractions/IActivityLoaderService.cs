namespace Component.Telecare.Core.Abstractions;

/// <summary>
/// Shows and hides the busy indicator over the page.
/// </summary>
public interface IActivityLoaderService
{
    Task ShowLoader(string message);

    Task HideLoader();
}
