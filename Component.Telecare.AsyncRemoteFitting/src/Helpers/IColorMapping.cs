using Component.Branding.Abstractions;
using Color = System.Drawing.Color;

namespace Component.Telecare.AsyncRemoteFitting.Helpers;

/// <summary>
/// The colours of the remote fitting pages; each is published as "AsyncRemoteFitting.{Name}".
/// </summary>
public interface IColorMapping : IComponentColorMapping
{
    Color PrimaryContentColor { get; }
    Color PageBackgroundColor { get; }
    Color UpdateHeaderBackgroundColor { get; }
    Color ButtonStyles_DisabledButtonTextColor { get; }
    Color ButtonStyles_PrimaryButtonStyle_BackgroundColor { get; }
    Color ButtonStyles_PrimaryButtonStyle_TextColor { get; }
    Color ButtonStyles_SecondaryButtonStyle_TextColor { get; }
    Color LabelStyles_HeaderLabelStyle_TextColor { get; }
    Color HeaderStyles_HeaderBackgroundColorStyle { get; }
    Color ButtonStyles_HeaderBackgroundColorStyle { get; }
    Color ButtonStyles_ControlEventsColor { get; }
    Color UpdateAvailablePageItemsSeparatorColor { get; }
    Color RemoteTuningHiConnectedColor { get; }
    Color RemoteTuningHiNotConnectedColor { get; }
    Color RemoteTuningHiUpdatedColor { get; }
    Color RemoteTuningStatusSeparatorColor { get; }
    Color RemoteTuningDashColor { get; }
    Color HearingAidColor { get; }
    Color HearingAidBorderBackgroundColor { get; }
    Color InfoIconColor { get; }
    Color WarningIconColor { get; }
    Color PopupBackgroundOpacityColor { get; }
}
