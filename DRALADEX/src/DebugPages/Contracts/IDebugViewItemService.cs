/*
 * Holds the observable list of registered debug menu items and a switch for showing risk-relevant
 * ones.
 */
using System.Collections.ObjectModel;
using DRALADEX.Core.DebugPages.Models;

namespace DRALADEX.DebugPages.Contracts;

public interface IDebugViewItemService
{
    ObservableCollection<DebugViewItem> Options { get; }

    bool ShowRiskRelevantDebugViewItems { get; set; }

    void RegisterDebugViewItem(DebugViewItem itemToRegister);
}
