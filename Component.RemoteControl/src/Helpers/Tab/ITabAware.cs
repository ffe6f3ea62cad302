/*
 * Asynchronous hooks a tab implements for navigating in, navigating out and refreshing.
 */
using System.Threading.Tasks;

namespace Component.RemoteControl.Helpers.Tab;

internal interface ITabAware
{
    Task OnNavigatedTo();
    Task OnNavigatedFrom();
    Task Refresh();
}
