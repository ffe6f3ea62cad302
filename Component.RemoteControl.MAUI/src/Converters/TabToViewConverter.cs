/*
 * Resolves the view shown for the selected tab of a TabContent binding value. Each view type is
 * resolved from the dependency-injection container through _tabMapping. Only the
 * DirectionalHearing view is kept in ITabViewCacheManager, keyed by the tab name, so later
 * conversions reuse that instance. On a conversion where the TabContent has no current view model
 * yet, the converter records the view's TabViewModel and calls OnNavigatedTo on it. When
 * CurrentViewModel is already set, it is left untouched.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Component.RemoteControl.Enums;
using Component.RemoteControl.Helpers.Tab;
using Component.RemoteControl.MAUI.Views;
using Component.RemoteControl.Models;

using Microsoft.Extensions.DependencyInjection;

namespace Component.RemoteControl.MAUI.Converters;

[ExcludeFromCodeCoverage]
public class TabToViewConverter : IValueConverter
{
    private readonly ITabViewCacheManager _tabViewCacheManager;

    private readonly Dictionary<Tab, Type> _tabMapping = new()
    {
        { Tab.Volume, typeof(VolumeView) },
        { Tab.CrosBiCros, typeof(CrosBiCrosView) },
        { Tab.Tinnitus, typeof(TinnitusVolumeView) },
        { Tab.SoundBalance, typeof(SoundBalanceView) },
        { Tab.Streaming, typeof(StreamingView) },
        { Tab.DirectionalHearing, typeof(DirectionalHearingView) }
    };

    /// <summary>
    /// The cache manager is resolved at construction, so the container must be ready before XAML
    /// creates this converter.
    /// </summary>
    public TabToViewConverter()
    {
        _tabViewCacheManager = Startup.ServiceProvider.GetService<ITabViewCacheManager>();
    }

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value == null)
        {
            return null;
        }

        // A non-null value that is not a TabContent throws InvalidCastException.
        var tabContent = (TabContent)value;
        var selectedView = GetTabView(tabContent.SelectedTab);
        // If the view's BindingContext is not a TabViewModel, this is null and CurrentViewModel
        // stays null, so the next conversion tries the assignment again.
        var selectedViewModel = selectedView.BindingContext as TabViewModel;

        if (tabContent.CurrentViewModel == null)
        {
            tabContent.CurrentViewModel = selectedViewModel;
            selectedViewModel?.OnNavigatedTo();
        }

        return selectedView;
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        return null;
    }

    /// <summary>
    /// A tab missing from _tabMapping throws KeyNotFoundException from the dictionary indexer.
    /// </summary>
    private View GetTabView(Tab tab)
    {
        if (tab == Tab.DirectionalHearing)
        {
            // The enum name, for example "DirectionalHearing", is the cache key shared with
            // ITabViewCacheManager.
            var tabName = tab.ToString();

            if (_tabViewCacheManager.CachedViewList.TryGetValue(tabName, out var value))
            {
                return value as View;
            }

            var tabView = Startup.ServiceProvider.GetService(_tabMapping[tab]) as View;

            _tabViewCacheManager.AddView(tabName, tabView);

            return tabView;
        }

        // Other tabs get whatever the container returns for each request; no instance is kept
        // here.
        return Startup.ServiceProvider.GetService(_tabMapping[tab]) as View;
    }
}
