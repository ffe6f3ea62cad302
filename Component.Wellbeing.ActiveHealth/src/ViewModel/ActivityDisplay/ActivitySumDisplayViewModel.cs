/*
 * Abstract base for activity display view models over value type T, with one update per screen
 * context (overview, goal, history) and the resulting display text.
 */
using Component.Contracts;
using Component.UI.Elements.Mvvm;

namespace Component.Wellbeing.ActiveHealth.ViewModel.ActivityDisplay;

public abstract class ActivitySumDisplayViewModel<T>: ViewModelBase
{
    public abstract string ActivityAsString { get; }
    public abstract void UpdateForOverview(T activity);
    public abstract void UpdateForGoal(T activity);
    public abstract void UpdateForHistory(T activity);

    protected ActivitySumDisplayViewModel(IUiThreadService uiThreadService)
        : base(uiThreadService) { }
}
