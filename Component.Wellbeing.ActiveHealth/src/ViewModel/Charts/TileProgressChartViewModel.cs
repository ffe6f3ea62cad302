/*
 * Holds the drawing parameters of a tile progress chart as bindable properties: line thickness,
 * start angle, radius, progress value and two colors. Initialize assigns four of them at once and
 * then runs InvalidateCommand, if one has been assigned.
 */
using Component.Contracts;
using Component.Contracts.Commands;
using Component.UI.Elements.Mvvm;
using Microsoft.Maui.Graphics;

namespace Component.Wellbeing.ActiveHealth.ViewModel.Charts;

public class TileProgressChartViewModel : ViewModelBase
{
    private float _chartLineSize;
    private float _startAngle;
    private float _radius;
    private float _currentProgress;
    private Color _chartBackgroundColor;
    private Color _entryColor;
    private ICommand _invalidateCommand;

    public float ChartLineSize
    {
        get => _chartLineSize;
        set => SetValue(ref _chartLineSize, value);
    }

    public float StartAngle
    {
        get => _startAngle;
        set => SetValue(ref _startAngle, value);
    }

    public float Radius
    {
        get => _radius;
        set => SetValue(ref _radius, value);
    }

    public float CurrentProgress
    {
        get => _currentProgress;
        set => SetValue(ref _currentProgress, value);
    }

    public Color ChartBackgroundColor
    {
        get => _chartBackgroundColor;
        set => SetValue(ref _chartBackgroundColor, value);
    }

    public Color EntryColor
    {
        get => _entryColor;
        set => SetValue(ref _entryColor, value);
    }

    /// <summary>
    /// Assigned from outside through the setter; it stays null until then.
    /// </summary>
    public ICommand InvalidateCommand
    {
        get => _invalidateCommand;
        set => SetValue(ref _invalidateCommand, value);
    }

    public TileProgressChartViewModel(IUiThreadService uiThreadService)
        : base(uiThreadService)
    {
    }

    /// <summary>
    /// StartAngle and Radius are not touched here and keep whatever was set separately, zero by
    /// default.
    /// </summary>
    public void Initialize(float chartLineSize, float currentProgress, Color chartBackgroundColor, Color entryColor)
    {
        ChartLineSize = chartLineSize;
        CurrentProgress = currentProgress;
        ChartBackgroundColor = chartBackgroundColor;
        EntryColor = entryColor;
        // Runs after all values are assigned, so the command sees the new state; without an
        // assigned command nothing further happens.
        InvalidateCommand?.Execute(null);
    }
}
