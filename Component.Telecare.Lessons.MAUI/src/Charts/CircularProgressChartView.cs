using System.Windows.Input;

namespace Component.Telecare.Lessons.MAUI.Charts;

/// <summary>
/// A ring filled to CurrentProgress percent with the percentage in its middle. It hands its
/// redraw out through InvalidateCommand.
/// </summary>
public class CircularProgressChartView : GraphicsView, IDrawable
{
    public static readonly BindableProperty CurrentProgressProperty = BindableProperty.Create(nameof(CurrentProgress), typeof(float), typeof(CircularProgressChartView), 0f);
    public static readonly BindableProperty ChartBackgroundColorProperty = BindableProperty.Create(nameof(ChartBackgroundColor), typeof(Color), typeof(CircularProgressChartView), Colors.LightGray);
    public static readonly BindableProperty EntryColorProperty = BindableProperty.Create(nameof(EntryColor), typeof(Color), typeof(CircularProgressChartView), Colors.Black);
    public static readonly BindableProperty ChartLineSizeProperty = BindableProperty.Create(nameof(ChartLineSize), typeof(float), typeof(CircularProgressChartView), 12f);
    public static readonly BindableProperty InvalidateCommandProperty = BindableProperty.Create(nameof(InvalidateCommand), typeof(ICommand), typeof(CircularProgressChartView), null, BindingMode.OneWayToSource);
    public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(CircularProgressChartView), Colors.Black);

    public CircularProgressChartView()
    {
        Drawable = this;
        InvalidateCommand = new Command(Invalidate);
    }

    public float CurrentProgress { get => (float)GetValue(CurrentProgressProperty); set => SetValue(CurrentProgressProperty, value); }

    public Color ChartBackgroundColor { get => (Color)GetValue(ChartBackgroundColorProperty); set => SetValue(ChartBackgroundColorProperty, value); }

    public Color EntryColor { get => (Color)GetValue(EntryColorProperty); set => SetValue(EntryColorProperty, value); }

    public float ChartLineSize { get => (float)GetValue(ChartLineSizeProperty); set => SetValue(ChartLineSizeProperty, value); }

    public ICommand InvalidateCommand { get => (ICommand)GetValue(InvalidateCommandProperty); set => SetValue(InvalidateCommandProperty, value); }

    public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }

    public void Draw(ICanvas canvas, RectF dirtyRect)
    {
        var size = Math.Min(dirtyRect.Width, dirtyRect.Height) - ChartLineSize;
        var ring = new RectF(dirtyRect.Center.X - size / 2, dirtyRect.Center.Y - size / 2, size, size);
        canvas.StrokeSize = ChartLineSize;
        canvas.StrokeColor = ChartBackgroundColor;
        canvas.DrawEllipse(ring);
        canvas.StrokeColor = EntryColor;
        canvas.DrawArc(ring, 90, 90 - 360 * Math.Clamp(CurrentProgress, 0, 100) / 100, true, false);
        canvas.FontColor = TextColor;
        canvas.DrawString($"{CurrentProgress:0}%", ring, HorizontalAlignment.Center, VerticalAlignment.Center);
    }
}
