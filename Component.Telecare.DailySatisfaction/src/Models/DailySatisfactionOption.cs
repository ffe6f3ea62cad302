using CommunityToolkit.Mvvm.ComponentModel;

namespace Component.Telecare.DailySatisfaction.Models;

/// <summary>
/// An answer option as shown, with whether the user picked it.
/// </summary>
public partial class DailySatisfactionOption : ObservableObject
{
    public int OptionId { get; set; }

    public string OptionTitle { get; set; }

    public int? NextQuestionId { get; set; }

    [ObservableProperty]
    private bool _isSelected;
}
