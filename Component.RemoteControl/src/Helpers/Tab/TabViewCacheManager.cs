/*
 * Caches view objects by tab name so they can be reused. TryAdd keeps the first view stored under
 * a name. A later add with the same name is ignored until the cache is cleared.
 */
namespace Component.RemoteControl.Helpers.Tab;

internal class TabViewCacheManager : ITabViewCacheManager
{
    private readonly Dictionary<string, object> _cachedViewList;

    public IReadOnlyDictionary<string, object> CachedViewList => _cachedViewList;

    public TabViewCacheManager()
    {
        _cachedViewList = new Dictionary<string, object>();
    }

    public void AddView(string tabName, object view)
    {
        _cachedViewList.TryAdd(tabName, view);
    }

    public void ClearCachedViewList()
    {
        _cachedViewList.Clear();
    }
}
