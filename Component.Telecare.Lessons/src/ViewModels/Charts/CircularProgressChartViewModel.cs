using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Component.Telecare.Lessons.ViewModels.Charts;

/// <summary>
/// The state of the lessons progress ring; the view draws from it and hands in InvalidateCommand.
/// </summary>
public partial class CircularProgressChartViewModel : ObservableObject
{
    private const float LineSize = 12;

    [ObservableProperty]
    private float _currentProgress;

    [ObservableProperty]
    private float _chartLineSize;

    [ObservableProperty]
    private ICommand _invalidateCommand;

    /// <summary>
    /// Sets the progress in percent and redraws once the view has handed in its command.
    /// </summary>
    public void Initialize(int percent)
    {
        ChartLineSize = LineSize;
        CurrentProgress = percent;
        InvalidateCommand?.Execute(null);
    }
}
