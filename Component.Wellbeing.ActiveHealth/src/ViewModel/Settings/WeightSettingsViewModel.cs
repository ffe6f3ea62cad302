/*
 * Edits a user's weight in kilograms and pounds and stores it as a MetricAndImperialWeight
 * configuration. Initialize reads any stored value, shows it and keeps a copy as the comparison
 * snapshot. When either field loses focus, its command rounds that field and rewrites the other by
 * conversion. CanStore compares the rounded form against the snapshot, Store writes it and
 * refreshes the snapshot, and Reset deletes it. The display setters raise WeightChangedEvent only
 * after Initialize has finished.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Component.Command;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Contracts.DependencyInjection;
using Component.Wellbeing.ActiveHealth.Extensions;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.ActiveHealth.Models;

namespace Component.Wellbeing.ActiveHealth.ViewModel.Settings
{
    /// <summary>
    /// Created ahead of first use by the DI setup through PrecreateInstance.
    /// </summary>
    [PrecreateInstance]
    public class WeightSettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Raw text bound to the input fields; null until Initialize or an edit fills them, which
        /// ParseCurrentInput turns into NaN.
        /// </summary>
        private string _displayWeightInKg;
        private string _displayWeightInLbs;
        private string _preferredUnit;

        /// <summary>
        /// Pounds per kilogram; 70 kg * 2.205 = 154.35, rounded to 154 lbs.
        /// </summary>
        private const double KilogramToPoundConversionFactor = 2.2050;

        private const string NumberFormatString = "F0";
        private readonly IConfigurationService _configurationService;
        /// <summary>
        /// Gates WeightChangedEvent in the display setters; stays false until Initialize has shown
        /// any stored values.
        /// </summary>
        private bool _isInitialized;
        /// <summary>
        /// Drives CanReset; set by Initialize when a value is stored or by Store, and cleared by
        /// Reset.
        /// </summary>
        private bool _hasWeightConfiguration;
        /// <summary>
        /// Snapshot that CanStore compares against; null when nothing is stored and after Reset.
        /// </summary>
        private MetricAndImperialWeight _currentWeightReadFromConfiguration;

        public event EventHandler WeightChangedEvent;

        /// <summary>
        /// Compared against the literal "kg", which must match what
        /// MeasurementUnit.Kilograms.ToSymbol returns.
        /// </summary>
        public bool IsPreferredUnitKg => PreferredUnit == "kg";

        public string DisplayWeightInKg
        {
            get => _displayWeightInKg;
            set
            {
                // The event is raised only when SetValue reports a change, so writing the same
                // text again raises nothing.
                if (SetValue(ref _displayWeightInKg, value))
                {
                    if (_isInitialized)
                    {
                        OnWeightChangedEvent();
                    }
                }
            }
        }

        public string DisplayWeightInLbs
        {
            get => _displayWeightInLbs;
            set
            {
                if (SetValue(ref _displayWeightInLbs, value))
                {
                    if (_isInitialized)
                    {
                        OnWeightChangedEvent();
                    }
                }
            }
        }

        public ICommand WeightInKgUnfocusedCommand { get; }

        public ICommand WeightInLbsUnfocusedCommand { get; }

        public string PreferredUnit
        {
            get => _preferredUnit;
            set
            {
                // IsPreferredUnitKg is raised even when the unit is unchanged, keeping bindings on
                // it refreshed.
                SetValue(ref _preferredUnit, value);
                OnPropertyChanged(nameof(IsPreferredUnitKg));
            }
        }

        public WeightSettingsViewModel(IUiThreadService uiThreadService, IConfigurationService configurationService) :
            base(uiThreadService)
        {
            _configurationService = configurationService;
            
            // Each command converts from the field that lost focus to the other one, so the most
            // recently edited unit is the source of truth.
            WeightInKgUnfocusedCommand = new Command.Command(_ => SetWeightInKg());
            WeightInLbsUnfocusedCommand = new Command.Command(_ => SetWeightInLbs());
        }

        public override async Task Initialize()
        {
            _hasWeightConfiguration = await _configurationService
                .ContainsConfiguration<MetricAndImperialWeight>(ConfigurationKeys.UserWeight);

            // Kilograms is the default; the stored unit, if any, replaces it in
            // InitializeDisplayValues.
            PreferredUnit = MeasurementUnit.Kilograms.ToSymbol();

            if (_hasWeightConfiguration)
            {
                // A copy is kept so CanStore compares against a snapshot rather than the returned
                // configuration object.
                _currentWeightReadFromConfiguration = (await _configurationService
                    .GetConfiguration<MetricAndImperialWeight>(ConfigurationKeys.UserWeight)).CreateCopy();

                InitializeDisplayValues(_currentWeightReadFromConfiguration);
            }

            // Set only after the stored values are shown, so loading them raises no
            // WeightChangedEvent.
            _isInitialized = true;
        }

        private void InitializeDisplayValues(MetricAndImperialWeight currentWeight)
        {
            PreferredUnit = currentWeight.PreferredUnit.ToSymbol();
            // Both values are shown as stored, not recomputed from each other.
            SetDisplayInKg(currentWeight.WeightInKg);
            SetDisplayInLbs(currentWeight.WeightInPounds);
        }

        public async Task Store()
        {
            // Both fields are parsed and rounded; CanStore, not Store, checks that they hold
            // numbers.
            var weightConfiguration = new MetricAndImperialWeight(
                PreferredUnit.ToMeasurementUnit(),
                ParseCurrentInput(DisplayWeightInKg),
                ParseCurrentInput(DisplayWeightInLbs));

            await _configurationService.SetConfiguration(
                ConfigurationKeys.UserWeight,
                weightConfiguration);

            // Refreshing the snapshot after the write makes CanStore false until the form changes
            // again.
            _currentWeightReadFromConfiguration = weightConfiguration.CreateCopy();

            _hasWeightConfiguration = true;
            // Raised regardless of _isInitialized, since storing is a deliberate change.
            OnWeightChangedEvent();
        }

        public bool CanStore()
        {
            if (!HasValues())
            {
                return false;
            }

            // Both fields are rounded as in Store, so an unchanged form equals the stored
            // snapshot.
            var currentWeightInConfiguration = new MetricAndImperialWeight(
                PreferredUnit.ToMeasurementUnit(),
                ParseCurrentInput(DisplayWeightInKg),
                ParseCurrentInput(DisplayWeightInLbs));


            return !currentWeightInConfiguration.Equals(_currentWeightReadFromConfiguration);
        }

        public bool HasValues()
        {
            // Both fields must parse; with "70" in kg and an empty lbs field, lbs gives NaN and
            // this returns false.
            return !double.IsNaN(ParseCurrentInput(DisplayWeightInKg))
                   && !double.IsNaN(ParseCurrentInput(DisplayWeightInLbs));
        }

        public async Task Reset()
        {
            // The unit is reset first, so the view switches back to kilograms before the fields
            // are cleared.
            PreferredUnit = MeasurementUnit.Kilograms.ToSymbol();

            // The stored value is deleted before the snapshot and flag are cleared; each emptied
            // field then raises WeightChangedEvent if its text changed.
            await _configurationService.DeleteConfiguration<MetricAndImperialWeight>(ConfigurationKeys.UserWeight);
            _currentWeightReadFromConfiguration = null;
            _hasWeightConfiguration = false;
            DisplayWeightInKg = string.Empty;
            DisplayWeightInLbs = string.Empty;
        }

        public bool CanReset() => _hasWeightConfiguration;
        
        private void SetWeightInKg()
        {
            // Whitespace counts as empty here, while HasValues only rejects null or empty text.
            if (string.IsNullOrWhiteSpace(DisplayWeightInKg))
            {
                return;
            }
            
            var weightInKg = ParseCurrentInput(DisplayWeightInKg);
            // Non-numeric text such as "abc" leaves both fields as typed.
            if (double.IsNaN(weightInKg))
            {
                return;
            }
            // Rewrites the kg field in rounded form, so "70.4" becomes "70".
            SetDisplayInKg(weightInKg);
            // Each display update may raise WeightChangedEvent, so one unfocus can raise it twice.
            SetDisplayInLbs(ConvertFromKgToPounds(weightInKg));
        }

        private void SetWeightInLbs()
        {
            if (string.IsNullOrWhiteSpace(DisplayWeightInLbs))
            {
                return;
            }
            
            var weightInLbs = ParseCurrentInput(DisplayWeightInLbs);
            if (double.IsNaN(weightInLbs))
            {
                return;
            }
            // Rewrites the lbs field in rounded form, so "154.4" becomes "154".
            SetDisplayInLbs(weightInLbs);
            // 154 lbs / 2.205 = 69.84, rounded to 70 kg; repeated conversions can drift by a unit.
            SetDisplayInKg(ConvertFromPoundsToKg(weightInLbs));
        }

        /// <summary>
        /// Formatted with the UI culture, the same culture ParseCurrentInput uses, so the shown
        /// text parses back to the same number.
        /// </summary>
        private void SetDisplayInKg(double weightInKg) 
            => DisplayWeightInKg = weightInKg.ToString(NumberFormatString, CultureInfo.CurrentUICulture);

        private void SetDisplayInLbs(double weightInLbs) 
            => DisplayWeightInLbs = weightInLbs.ToString(NumberFormatString, CultureInfo.CurrentUICulture);

        /// <summary>
        /// Values are rounded to whole units, so decimals typed by the user are dropped before
        /// storing. Text that is not a number gives NaN.
        /// </summary>
        private double ParseCurrentInput(string input) 
            => double.TryParse(input, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentUICulture, out var value)
                ? Math.Round(value)
                : double.NaN;

        /// <summary>
        /// Rounds to whole kilograms; 154 lbs / 2.205 = 69.84 gives 70 kg.
        /// </summary>
        private static double ConvertFromPoundsToKg(double weightValueInPounds)
            => Math.Round(weightValueInPounds / KilogramToPoundConversionFactor);

        /// <summary>
        /// Rounds to whole pounds; 70 kg * 2.205 = 154.35 gives 154 lbs, which converts back to 70
        /// kg.
        /// </summary>
        private static double ConvertFromKgToPounds(double weightValueInKg) 
            => Math.Round(weightValueInKg * KilogramToPoundConversionFactor);

        protected virtual void OnWeightChangedEvent() => WeightChangedEvent?.Invoke(this, EventArgs.Empty);
    }
}
