using Component.Contracts;
using Component.Telecare.AsyncRemoteFitting.Models;
using Microsoft.Extensions.DependencyInjection;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace Component.Telecare.AsyncRemoteFitting.Maui.Views.CustomControls;

/// <summary>
/// One hearing aid of the remote tuning: its side, whether it is connected and how far its
/// update is.
/// </summary>
public class RemoteTuningView : ContentView
{
    public static readonly BindableProperty ConnectionStatusProperty = BindableProperty.Create(
        nameof(ConnectionStatus), typeof(ConnectionStatus), typeof(RemoteTuningView), ConnectionStatus.Disconnected, propertyChanged: OnStatusChanged);

    public static readonly BindableProperty EarSideProperty = BindableProperty.Create(
        nameof(EarSide), typeof(EarSide), typeof(RemoteTuningView), EarSide.Left, propertyChanged: OnStatusChanged);

    public static readonly BindableProperty FittingStatusProperty = BindableProperty.Create(
        nameof(FittingStatus), typeof(FittingStatus), typeof(RemoteTuningView), FittingStatus.NotUndergoing, propertyChanged: OnStatusChanged);

    private const string StatusLabelStyle = "AsyncRemoteFitting.RemoteTuningStatusLabelStyle";

    private readonly Label _sideLabel = new();
    private readonly Label _connectionLabel = new();
    private readonly Border _connectionBorder = new() { StrokeThickness = 0, Padding = new Thickness(8, 2) };
    private readonly Label _fittingLabel = new();

    public RemoteTuningView()
    {
        _sideLabel.SetDynamicResource(StyleProperty, StatusLabelStyle);
        _connectionLabel.SetDynamicResource(StyleProperty, StatusLabelStyle);
        _fittingLabel.SetDynamicResource(StyleProperty, StatusLabelStyle);
        _connectionBorder.Content = _connectionLabel;

        var hearingAid = new Border { StrokeThickness = 0, Padding = new Thickness(10) };
        hearingAid.SetDynamicResource(BackgroundColorProperty, "AsyncRemoteFitting.HearingAidBorderBackgroundColor");
        var hearingAidIcon = new Label { Text = "\uE116", FontFamily = "TelecareCoreFontIcons", FontSize = 45, HorizontalTextAlignment = TextAlignment.Center };
        hearingAidIcon.SetDynamicResource(Label.TextColorProperty, "AsyncRemoteFitting.HearingAidColor");
        hearingAid.Content = hearingAidIcon;

        var separator = new BoxView { HeightRequest = 1 };
        separator.SetDynamicResource(BoxView.ColorProperty, "AsyncRemoteFitting.RemoteTuningStatusSeparatorColor");

        Content = new VerticalStackLayout
        {
            Spacing = 6,
            Children = { _sideLabel, hearingAid, _connectionBorder, separator, _fittingLabel }
        };
        Update();
    }

    /// <summary>
    /// Whether the hearing aid is connected.
    /// </summary>
    public ConnectionStatus ConnectionStatus
    {
        get => (ConnectionStatus)GetValue(ConnectionStatusProperty);
        set => SetValue(ConnectionStatusProperty, value);
    }

    /// <summary>
    /// The ear the hearing aid sits on.
    /// </summary>
    public EarSide EarSide
    {
        get => (EarSide)GetValue(EarSideProperty);
        set => SetValue(EarSideProperty, value);
    }

    /// <summary>
    /// How far the hearing aid's update is.
    /// </summary>
    public FittingStatus FittingStatus
    {
        get => (FittingStatus)GetValue(FittingStatusProperty);
        set => SetValue(FittingStatusProperty, value);
    }

    private static void OnStatusChanged(BindableObject bindable, object oldValue, object newValue)
    {
        ((RemoteTuningView)bindable).Update();
    }

    private void Update()
    {
        _sideLabel.Text = Translate(EarSide == EarSide.Left ? LocalizationKeys.Left : LocalizationKeys.Right);

        var isConnected = ConnectionStatus == ConnectionStatus.Connected;
        _connectionLabel.Text = Translate(isConnected ? LocalizationKeys.BluetoothConnected : LocalizationKeys.StatusWindowBluetoothDisconnected);
        _connectionBorder.SetDynamicResource(BackgroundColorProperty,
            isConnected ? "AsyncRemoteFitting.RemoteTuningHiConnectedColor" : "AsyncRemoteFitting.RemoteTuningHiNotConnectedColor");

        switch (FittingStatus)
        {
            case FittingStatus.Updating:
                _fittingLabel.Text = Translate(LocalizationKeys.WellbeingUpdating);
                _fittingLabel.SetDynamicResource(Label.TextColorProperty, "AsyncRemoteFitting.PrimaryContentColor");
                break;
            case FittingStatus.Updated:
                _fittingLabel.Text = Translate(LocalizationKeys.Updated);
                _fittingLabel.SetDynamicResource(Label.TextColorProperty, "AsyncRemoteFitting.RemoteTuningHiUpdatedColor");
                break;
            default:
                _fittingLabel.Text = "-";
                _fittingLabel.SetDynamicResource(Label.TextColorProperty, "AsyncRemoteFitting.RemoteTuningDashColor");
                break;
        }
    }

    private static string Translate(string key)
    {
        return Startup.ServiceProvider?.GetService<ILocalizationService>()?.GetLocalizedString(key) ?? key;
    }
}
