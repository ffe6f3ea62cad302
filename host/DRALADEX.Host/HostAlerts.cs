using System.Collections.Concurrent;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Handlers;

namespace DRALADEX.Host;

/// <summary>
/// Plays the phone's user at the app's alerts and action sheets: each one is written out
/// (<c>alert: title message [buttons]</c>, <c>sheet: title [buttons]</c>) and answered with the next
/// answer given (a button's text), else with the alert's accept button or the sheet's first option.
/// MAUI hands a page's alerts to the dialog delegates in its window's services once the window and
/// its page have handlers; the host gives them plain ones.
/// </summary>
public static class HostAlerts
{
    private const string DisplayAlertServiceKey = "Microsoft.Maui.Controls.DisplayAlert";
    private const string DisplayActionSheetServiceKey = "Microsoft.Maui.Controls.DisplayActionSheet";

    private static readonly ConcurrentQueue<string> Answers = new();

    /// <summary>
    /// The alerts and sheets shown so far, as written out, with the answer after "->".
    /// </summary>
    public static ConcurrentQueue<string> Shown { get; } = new();

    /// <summary>
    /// Gives the answer (a button's text) to the next alert or sheet.
    /// </summary>
    public static void Answer(string buttonText) => Answers.Enqueue(buttonText);

    /// <summary>
    /// Lets the window's pages show alerts: the window, and each page it shows, get a handler.
    /// </summary>
    public static void Attach(Window window)
    {
        var services = new ServiceCollection();
        services.AddKeyedSingleton(DisplayAlertServiceKey, (Func<Page, AlertArguments, Task<bool>>)ShowAlertAsync);
        services.AddKeyedSingleton(DisplayActionSheetServiceKey, (Func<Page, ActionSheetArguments, Task<string>>)ShowActionSheetAsync);
        var context = new MauiContext(services.BuildServiceProvider());
        window.Handler = new PlainWindowHandler(context);
        window.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(Window.Page))
            {
                AttachPage(window.Page, context);
            }
        };
        AttachPage(window.Page, context);
    }

    private static void AttachPage(Page page, IMauiContext context)
    {
        if (page != null && page.Handler == null)
        {
            page.Handler = new PlainPageHandler(context);
        }
    }

    private static Task<bool> ShowAlertAsync(Page page, AlertArguments alert)
    {
        var buttons = new[] { alert.Accept, alert.Cancel }.Where(button => !string.IsNullOrEmpty(button)).ToArray();
        var answer = Choose($"alert: {alert.Title} {alert.Message}", buttons);
        return Task.FromResult(answer != null && answer == alert.Accept);
    }

    private static Task<string> ShowActionSheetAsync(Page page, ActionSheetArguments sheet)
    {
        var buttons = (sheet.Buttons ?? []).Append(sheet.Destruction).Append(sheet.Cancel).Where(button => !string.IsNullOrEmpty(button)).ToArray();
        return Task.FromResult(Choose($"sheet: {sheet.Title}", buttons));
    }

    private static string Choose(string shown, string[] buttons)
    {
        var answer = Answers.TryDequeue(out var given) ? given : buttons.FirstOrDefault();
        var line = $"{shown} [{string.Join(", ", buttons)}] -> {answer}";
        Shown.Enqueue(line);
        Console.WriteLine(line);
        return answer;
    }

    /// <summary>
    /// The window's handler with no platform window: it only carries the window's services.
    /// </summary>
    private sealed class PlainWindowHandler : ElementHandler<IWindow, object>
    {
        public PlainWindowHandler(IMauiContext context) : base(new PropertyMapper<IWindow, PlainWindowHandler>())
        {
            SetMauiContext(context);
        }

        protected override object CreatePlatformElement() => new();
    }

    /// <summary>
    /// A page's handler with no platform view: it marks the page as shown on the platform.
    /// </summary>
    private sealed class PlainPageHandler : ViewHandler<IView, object>
    {
        public PlainPageHandler(IMauiContext context) : base(new PropertyMapper<IView, PlainPageHandler>())
        {
            SetMauiContext(context);
        }

        protected override object CreatePlatformView() => new();
    }
}
