/*
 * Keeps the debug menu entries, ignoring repeats by title, and hands out filtered copies in which
 * entries flagged risk-relevant appear only while ShowRiskRelevantDebugViewItems is set.
 */
using System.Collections.ObjectModel;
using DRALADEX.Core.DebugPages.Models;
using DRALADEX.DebugPages.Contracts;

namespace DRALADEX.DebugPages;

public class DebugViewItemService : IDebugViewItemService
{
    private readonly ObservableCollection<DebugViewItem> _options;

    public DebugViewItemService()
    {
        _options = new ObservableCollection<DebugViewItem>();
    }

    public ObservableCollection<DebugViewItem> Options
    {
        get
        {
            // Create a copy to avoid side effects
            var filteredOptions = new ObservableCollection<DebugViewItem>(_options);

            // Each get builds a new collection, so changes to the result never reach the
            // registered list; with entry A and risk-relevant entry B and the flag false, only A
            // comes back.
            return ShowRiskRelevantDebugViewItems ? filteredOptions : new ObservableCollection<DebugViewItem>(filteredOptions.Where(x => !x.IsRiskRelevant));
        }
    }

    /// <summary>
    /// Registers debug menu entry
    /// </summary>
    public void RegisterDebugViewItem(DebugViewItem itemToRegister)
    {
        // The first item with a given title wins; a later item with the same title is dropped
        // rather than replacing it.
        if (_options.Any(item => item.Title == itemToRegister.Title))
        {
            return;
        }

        _options.Add(itemToRegister);
    }

    public bool ShowRiskRelevantDebugViewItems { get; set; }
}
