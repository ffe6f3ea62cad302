namespace Component.Wellbeing.ActiveHealth.ViewModel;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using global::Component.Command;
using global::Component.Contracts;
using global::Component.Contracts.Commands;
using global::Component.Wellbeing.ActiveHealth.Helper;
using global::Component.Wellbeing.ActiveHealth.Models;
using global::Component.Wellbeing.Contracts.Services;

/// <summary>
/// The Target Settings Popup view model.
/// </summary>
/// <typeparam name="T">The generic target value.</typeparam>
public abstract class TargetSettingsPopupViewModel<T> : ViewModelBase
{
    /// <summary>
    /// The configuration service.
    /// </summary>
    protected readonly IConfigurationService ConfigurationService;

    /// <summary>
    /// The localization service.
    /// </summary>
    protected readonly ILocalizationService LocalizationService;

    /// <summary>
    /// The wellbeing data tracking service.
    /// </summary>
    protected readonly IWellbeingDataTrackingService WellbeingDataTrackingService;

    /// <summary>
    /// The popup navigation service.
    /// </summary>
    protected readonly IPopupNavigationService PopupNavigationService;

    private string _headerText;
    private string _recommendationText;
    private string _selectedItem;
    private bool _targetSettingsEnabled;
    private T _targetValue;
    private string _targetValueLabel;
    private string _targetActivityLabel;
    private string _toolbarHeaderText;
    private string _currentGoalLabel;

    /// <summary>
    /// The initial target setting state.
    /// </summary>
    protected bool InitialTargetSettingState;

    /// <summary>
    /// Gets or sets the command to be invoked upon cancelling the popup.
    /// </summary>
    public IAsyncCommand CancelCommand { get; set; }

    /// <summary>
    /// Gets or sets the command to be invoked upon clicking the save button.
    /// </summary>
    public IAsyncCommand SaveCommand { get; set; }

    /// <summary>
    /// Gets or sets the target value.
    /// </summary>
    public T TargetValue
    {
        get => _targetValue;
        set => SetValue(ref _targetValue, value);
    }

    /// <summary>
    /// Gets or sets the target value label.
    /// </summary>
    public string TargetValueLabel
    {
        get => _targetValueLabel;
        set => SetValue(ref _targetValueLabel, value);
    }

    /// <summary>
    /// Gets or sets the target activity label.
    /// </summary>
    public string TargetActivityLabel
    {
        get => _targetActivityLabel;
        set => SetValue(ref _targetActivityLabel, value);
    }

    /// <summary>
    /// Gets or sets the current goal selected by the user.
    /// </summary>
    public string CurrentGoalLabel
    {
        get => _currentGoalLabel;
        set => SetValue(ref _currentGoalLabel, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the target settings are enabled.
    /// </summary>
    public bool TargetSettingsEnabled
    {
        get => _targetSettingsEnabled;
        set => SetValue(ref _targetSettingsEnabled, value);
    }

    /// <summary>
    /// Gets the target list.
    /// </summary>
    public IList<TargetSettingsList> TargetList { get; private set; }

    /// <summary>
    /// Gets or sets the selected item.
    /// </summary>
    public string SelectedItem
    {
        get => _selectedItem;
        set
        {
            // Picker resets can push null; ignoring it keeps the last selection and label.
            if (value == null)
            {
                return;
            }

            SetValue(ref _selectedItem, value);
            // The label follows the selection so that the popup shows the picked value before
            // saving.
            TargetValueLabel = value;
        }
    }

    /// <summary>
    /// Gets or sets the command to be invoked upon selecting any item in the picker control.
    /// </summary>
    public ICommand<Dictionary<string, string>> SelectedItemChangedCommand { get; set; }

    /// <summary>
    /// Gets or sets the header text.
    /// </summary>
    public string HeaderText
    {
        get => _headerText;
        set => SetValue(ref _headerText, value);
    }

    /// <summary>
    /// Gets or sets the toolbar header text.
    /// </summary>
    public string ToolbarHeaderText
    {
        get => _toolbarHeaderText;
        set => SetValue(ref _toolbarHeaderText, value);
    }

    /// <summary>
    /// Gets or sets the recommendation text.
    /// </summary>
    public string RecommendationText
    {
        get => _recommendationText;
        set => SetValue(ref _recommendationText, value);
    }

    /// <summary>
    /// Gets or sets a value for the active health category of the target settings being handled.
    /// </summary>
    public ActiveHealthCategory ActiveHealthCategory { get; set; }

    /// <summary>
    /// Gets or sets a value for expression needed to display proper label for target.
    /// </summary>
    public string StringFormat { get; set; }

    /// <summary>
    /// Creates an instance of <see cref="TargetSettingsPopupViewModel{T}"/>.
    /// </summary>
    /// <param name="uiThreadService">The UI thread service instance.</param>
    /// <param name="popupNavigationService">The popupNavigationService instance.</param>
    /// <param name="configurationService">The configurationService instance.</param>
    /// <param name="localizationService">The localizationService instance.</param>
    /// <param name="wellbeingDataTrackingService">The WellbeingDataTrackingService instance.</param>
    protected TargetSettingsPopupViewModel
        (IUiThreadService uiThreadService,
        IPopupNavigationService popupNavigationService,
        IConfigurationService configurationService,
        ILocalizationService localizationService,
        IWellbeingDataTrackingService wellbeingDataTrackingService)
        : base(uiThreadService)
    {
        PopupNavigationService = popupNavigationService;
        ConfigurationService = configurationService;
        LocalizationService = localizationService;
        WellbeingDataTrackingService = wellbeingDataTrackingService;
        TargetList = new List<TargetSettingsList>();
    }

    /// <summary>
    /// Initializes the target settings popup view model.
    /// </summary>
    /// <param name="category">The selected activity category.</param>
    /// <returns>A task.</returns>
    public async Task Initialize(ActiveHealthCategory category)
    {
        await base.Initialize();
        // Clearing the list lets the same instance be reinitialized for another category without
        // keeping old columns.
        TargetList.Clear();
        ActiveHealthCategory = category;
        // Commands are created after the data loads, so they are null until the first
        // initialization completes.
        await InitializeData();
        InitializeCommands();
    }

    /// <summary>
    /// Initializes the data from configuration.
    /// </summary>
    protected abstract Task InitializeData();

    private void InitializeCommands()
    {
        CancelCommand = new AsyncCommand(async _ =>
        {
            // Cancel restores the selection from TargetValue, which discards an unsaved pick.
            SetSelectedItem();
            await PopupNavigationService.RemovePopupAsync();
        });

        SaveCommand = new AsyncCommand(async _ =>
        {
            // Save runs before the popup closes; subclasses parse SelectedItem, so an unparsable
            // item throws here and the popup stays open.
            Save();
            await PopupNavigationService.RemovePopupAsync();
        });

        SelectedItemChangedCommand = new Command<Dictionary<string, string>>(OnSelectedItemChanged);
    }

    /// <summary>
    /// Tracks data.
    /// </summary>
    /// <param name="valueChangedField">The tracking value changed field name.</param>
    /// <param name="stateChangedField">The tracking state changed field name.</param>
    protected void TrackData(string valueChangedField, string stateChangedField)
    {
        var parsedValue = ParseSelectedItem();
        // Equals uses the boxed comparison for T, so an int target compares by value.
        if (!TargetValue.Equals(parsedValue))
        {
            // These tracking calls are not awaited.
            WellbeingDataTrackingService.TrackEvent("WellbeingActiveHealth", new Dictionary<string, object>
            {
                { valueChangedField, parsedValue },
            });
        }

        // Comparing with the state captured at load means toggling off and back on before saving
        // records nothing.
        if (InitialTargetSettingState == TargetSettingsEnabled)
        {
            // Goal is not state changed
            return;
        }

        WellbeingDataTrackingService.TrackEvent("WellbeingActiveHealth", new Dictionary<string, object>
        {
            { stateChangedField, $"State changed from {InitialTargetSettingState} to {TargetSettingsEnabled}" },
        });
    }

    /// <summary>
    /// Adds the column(s) based on the target settings.
    /// </summary>
    /// <param name="columns">The columns to add as picker columns.</param>
    protected void AddPickerColumns(IEnumerable<TargetSettingsList> columns)
    {
        TargetList.Clear();
        (TargetList as List<TargetSettingsList>).AddRange(columns);
    }

    /// <summary>
    /// Sets the selected item.
    /// </summary>
    protected abstract void SetSelectedItem();

    /// <summary>
    /// Saves the target changes.
    /// </summary>
    protected abstract void Save();

    /// <summary>
    /// Parses the selected item.
    /// </summary>
    /// <returns>A object.</returns>
    protected abstract T ParseSelectedItem();

    /// <summary>
    /// Occurs when the selected item is changed.
    /// </summary>
    /// <param name="selectedItems">Dictionary containing columns.</param>
    protected virtual void OnSelectedItemChanged(Dictionary<string, string> selectedItems)
    {
        if (selectedItems != null)
        {
            // Each pair is written as value then key, for example {"steps": "8000"} becomes "8000
            // steps"; pairs follow the dictionary enumeration order.
            CurrentGoalLabel = string.Join(" ", selectedItems.Select(i => i.Value + " " + i.Key));
        }
    }
}
