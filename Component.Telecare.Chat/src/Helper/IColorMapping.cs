using Component.Branding.Abstractions;
using Color = System.Drawing.Color;

namespace Component.Telecare.Chat.Helper;

/// <summary>
/// The colours of the chat pages; each is published as "Telecare.Chat.{Name}".
/// </summary>
public interface IColorMapping : IComponentColorMapping
{
    Color AddressLabel_TextColor { get; }
    Color AudiologistInfoView_BackgroundColor { get; }
    Color AudiologistView_BackgroundColor { get; }
    Color ChatView_BackgroundColor { get; }
    Color ClockIcon_ForegroundColor { get; }
    Color HcpInfoFrame_BackgroundColor { get; }
    Color HcpInfoLabel_TextColor { get; }
    Color HcpInfoLayout_BackgroundColor { get; }
    Color LocationIcon_ForegroundColor { get; }
    Color MailAddressLabel_TextColor { get; }
    Color MailIcon_ForegroundColor { get; }
    Color OpeningHoursLabel_TextColor { get; }
    Color OpeningHours_BackgroundColor { get; }
    Color PhoneIcon_ForegroundColor { get; }
    Color PhoneNumberLabel_TextColor { get; }
    Color Separator_ForegroundColor { get; }
    Color TodayBackgroundFrameHighlighted_BackgroundColor { get; }
    Color TodayBackgroundFrameHighlighted_BorderColor { get; }
    Color TodayBackgroundFrame_BackgroundColor { get; }
    Color TodayBackgroundFrame_BorderColor { get; }
    Color TodayBackgroundStackLayoutHighlighted_BackgroundColor { get; }
    Color TodayBackgroundStackLayout_BackgroundColor { get; }
    Color TodayLabel_TextColor { get; }
    Color WebsiteIcon_ForegroundColor { get; }
    Color WebsiteUrlLabel_TextColor { get; }
    Color FourBandEqConfirmationIconColor { get; }
    Color FourBandEqSuccessIconColor { get; }
}
