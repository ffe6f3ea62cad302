/*
 * Caches views keyed by tab name, exposes them read-only, and supports adding and clearing.
 */
using System.Collections.Generic;

namespace Component.RemoteControl.Helpers.Tab;

internal interface ITabViewCacheManager
{
    IReadOnlyDictionary<string, object> CachedViewList { get; }

    void AddView(string tabName, object view);
    void ClearCachedViewList();
}
