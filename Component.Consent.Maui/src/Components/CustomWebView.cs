using System.Globalization;
using Component.Consent.ViewModels;
using Component.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Consent.Maui.Views.Components;

/// <summary>
/// Shows an HTML legal text in the page's colours and font size, marked with the chosen language.
/// Links open in the web-view popup instead of replacing the text.
/// </summary>
public class CustomWebView : WebView
{
    /// <summary>
    /// Bindable property of <see cref="HtmlText"/>.
    /// </summary>
    public static readonly BindableProperty HtmlTextProperty =
        BindableProperty.Create(nameof(HtmlText), typeof(string), typeof(CustomWebView), null, propertyChanged: OnContentChanged);

    /// <summary>
    /// Bindable property of <see cref="SelectedCulture"/>.
    /// </summary>
    public static readonly BindableProperty SelectedCultureProperty =
        BindableProperty.Create(nameof(SelectedCulture), typeof(CultureInfo), typeof(CustomWebView), null, propertyChanged: OnContentChanged);

    /// <summary>
    /// Bindable property of <see cref="TextColor"/>.
    /// </summary>
    public static readonly BindableProperty TextColorProperty =
        BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(CustomWebView), Colors.Black, propertyChanged: OnContentChanged);

    /// <summary>
    /// Bindable property of <see cref="PopUpBackgroundColor"/>.
    /// </summary>
    public static readonly BindableProperty PopUpBackgroundColorProperty =
        BindableProperty.Create(nameof(PopUpBackgroundColor), typeof(Color), typeof(CustomWebView), null);

    /// <summary>
    /// Bindable property of <see cref="FontSize"/>.
    /// </summary>
    public static readonly BindableProperty FontSizeProperty =
        BindableProperty.Create(nameof(FontSize), typeof(double), typeof(CustomWebView), 16d, propertyChanged: OnContentChanged);

    /// <summary>
    /// Initializes a new instance of the <see cref="CustomWebView"/> class.
    /// </summary>
    public CustomWebView()
    {
        Navigating += OnNavigating;
    }

    /// <summary>
    /// The HTML body of the text.
    /// </summary>
    public string HtmlText
    {
        get => (string)GetValue(HtmlTextProperty);
        set => SetValue(HtmlTextProperty, value);
    }

    /// <summary>
    /// The language of the text.
    /// </summary>
    public CultureInfo SelectedCulture
    {
        get => (CultureInfo)GetValue(SelectedCultureProperty);
        set => SetValue(SelectedCultureProperty, value);
    }

    /// <summary>
    /// The text colour.
    /// </summary>
    public Color TextColor
    {
        get => (Color)GetValue(TextColorProperty);
        set => SetValue(TextColorProperty, value);
    }

    /// <summary>
    /// The background of the popups opened from the text.
    /// </summary>
    public Color PopUpBackgroundColor
    {
        get => (Color)GetValue(PopUpBackgroundColorProperty);
        set => SetValue(PopUpBackgroundColorProperty, value);
    }

    /// <summary>
    /// The font size in pixels.
    /// </summary>
    public double FontSize
    {
        get => (double)GetValue(FontSizeProperty);
        set => SetValue(FontSizeProperty, value);
    }

    private static void OnContentChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var view = (CustomWebView)bindable;
        view.Source = new HtmlWebViewSource
        {
            Html = $"<html lang=\"{view.SelectedCulture?.TwoLetterISOLanguageName}\"><body style=\"color:{view.TextColor?.ToArgbHex()};font-size:{view.FontSize.ToString(CultureInfo.InvariantCulture)}px\">{view.HtmlText}</body></html>"
        };
    }

    private void OnNavigating(object sender, WebNavigatingEventArgs e)
    {
        if (!e.Url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        e.Cancel = true;
        var popupViewModel = Startup.ServiceProvider.GetRequiredService<WebViewPopUpPageViewModel>();
        popupViewModel.Url = e.Url;
        Startup.ServiceProvider.GetRequiredService<IPopupNavigationService>().ShowPopupAsync(ViewPaths.WebViewPopUp, popupViewModel);
    }
}
