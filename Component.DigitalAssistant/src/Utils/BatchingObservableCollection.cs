using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Component.DigitalAssistant.Utils;

/// <summary>
/// Observable collection that can hold back its change notifications during a batch and then
/// raise one reset.
/// </summary>
public class BatchingObservableCollection<T> : ObservableCollection<T>
{
    private bool _isBatchUpdating;

    public void StartBatchUpdate()
    {
        _isBatchUpdating = true;
    }

    public void FinishBatchUpdate()
    {
        _isBatchUpdating = false;
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    public void AddRange(IEnumerable<T> items)
    {
        foreach (var item in items.ToList())
        {
            Items.Add(item);
        }
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    public void RemoveRange(IEnumerable<T> items)
    {
        foreach (var item in items.ToList())
        {
            Items.Remove(item);
        }
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        if (!_isBatchUpdating)
        {
            base.OnCollectionChanged(e);
        }
    }
}
