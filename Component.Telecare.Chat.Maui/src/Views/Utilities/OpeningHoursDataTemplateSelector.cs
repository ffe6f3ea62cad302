/*
 * Picks the template for an opening-hours entry: the highlighted template when the entry is for
 * today, the plain one otherwise.
 */
using Microsoft.Maui.Controls;
using Component.Telecare.Chat.Models.HCPDetails;

namespace Component.Telecare.Chat.Maui.Views.Utilities;

public class OpeningHoursDataTemplateSelector : DataTemplateSelector
{ 
    public DataTemplate OpeningHoursTemplate { get; set; }
    public DataTemplate HighlightedOpeningHoursTemplate { get; set; }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        // Every bound item must be an OpeningHours; any other type makes this cast throw.
        var openingHour = (OpeningHours)item;

        return GetDataTemplate(openingHour.IsToday);
    }

    private DataTemplate GetDataTemplate(bool isToday)
    {
        return isToday ? HighlightedOpeningHoursTemplate : OpeningHoursTemplate;
    }
}
