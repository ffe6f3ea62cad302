/*
 * Keeps a user's height as three text fields (centimetres, feet, inches) and keeps them consistent
 * with each other and with the stored configuration. Initialize reads the stored height, if any,
 * into the fields; the two unfocused commands convert whichever side was edited into the other
 * unit. Store, CanStore, HasValues, Reset and CanReset are the operations a parent view model
 * calls, and HeightChangedEvent tells it when the input or stored state changes. Conversions round
 * to whole centimetres and whole inches, using 12 inches per foot and 2.54 cm per inch.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Component.Command;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.Wellbeing.ActiveHealth.Extensions;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.ActiveHealth.Models;

namespace Component.Wellbeing.ActiveHealth.ViewModel.Settings
{
    public class HeightSettingsViewModel : ViewModelBase
    {
        private string _displayHeightInCm;
        private string _displayHeightInInches;
        private string _displayHeightInFeet;

        private const string NumberFormatString = "F0";
        private const int InchesInOneFoot = 12;
        private const double CmToInchConversionFactor = 2.54;

        private string _preferredUnit;
        
        private readonly IConfigurationService _configurationService;
        private bool _hasHeightConfiguration;
        private bool _isInitialized;
        /// <summary>
        /// Copy of the last height read or stored; CanStore compares the current input against it,
        /// and it is null when nothing is stored.
        /// </summary>
        private MetricAndImperialHeight _currentHeightReadFromConfiguration;

        public event EventHandler HeightChangedEvent;

        /// <summary>
        /// Each command fires when its field or field pair loses focus and rewrites both unit
        /// displays from the edited side.
        /// </summary>
        public HeightSettingsViewModel(IUiThreadService uiThreadService, IConfigurationService configurationService)
            : base(uiThreadService)
        {
            _configurationService = configurationService;

            HeightInCmUnfocusedCommand = new Command.Command(_ => SetHeightInCm());
            HeightInFeetAndInchesUnfocusedCommand = new Command.Command(_ => SetHeightInFeetAndInches());
        }

        public override async Task Initialize()
        {
            // The flag drives CanReset; the unit defaults to centimetres and is replaced by the
            // stored unit when a configuration exists.
            _hasHeightConfiguration = await _configurationService
                                                        .ContainsConfiguration<MetricAndImperialHeight>(ConfigurationKeys.UserHeight);
            PreferredUnit = MeasurementUnit.Centimeters.ToSymbol();

            if (_hasHeightConfiguration)
            {
                // A copy is kept so later comparisons in CanStore use a separate instance from the
                // one the configuration service returned.
                _currentHeightReadFromConfiguration = (await _configurationService
                    .GetConfiguration<MetricAndImperialHeight>(ConfigurationKeys.UserHeight)).CreateCopy();
    
                InitializeDisplayValues(_currentHeightReadFromConfiguration);
            }

            // Set last so that filling the display fields during load does not raise
            // HeightChangedEvent.
            _isInitialized = true;
        }

        public bool IsPreferredUnitCm => PreferredUnit == "cm";

        public string DisplayHeightInCm
        {
            get => _displayHeightInCm;
            set
            {
                // The event fires only when the text actually changes and loading has finished.
                if (SetValue(ref _displayHeightInCm, value))
                {
                    if (_isInitialized)
                    {
                        OnHeightChangedEvent();
                    }
                }
            }
        }

        public string DisplayHeightInInches
        {
            get => _displayHeightInInches;
            set
            {
                if (SetValue(ref _displayHeightInInches, value))
                {
                    if (_isInitialized)
                    {
                        OnHeightChangedEvent();
                    }
                }
            }
        }
        
        public string DisplayHeightInFeet
        {
            get => _displayHeightInFeet;
            set
            {
                if (SetValue(ref _displayHeightInFeet, value))
                {
                    if (_isInitialized)
                    {
                        OnHeightChangedEvent();
                    }
                }
            }
        }
        
        public string PreferredUnit
        {
            get => _preferredUnit;
            set
            {
                // IsPreferredUnitCm is derived from this value, so its change is announced on
                // every assignment.
                SetValue(ref _preferredUnit, value);
                OnPropertyChanged(nameof(IsPreferredUnitCm));
            }
        }
        
        public ICommand HeightInCmUnfocusedCommand { get; }

        public ICommand HeightInFeetAndInchesUnfocusedCommand { get; }
        
        private void InitializeDisplayValues(MetricAndImperialHeight currentHeight)
        {
            PreferredUnit = currentHeight.PreferredUnit.ToSymbol();
            SetDisplayHeightInCm(currentHeight.HeightInCm);
            SetDisplayHeightInFeetAndInches(currentHeight.HeightInInches);
        }
        
        /// <summary>
        /// Parses the display strings without its own check, so it relies on the caller having
        /// confirmed HasValues, as the parent's Save gating does.
        /// </summary>
        public async Task Store()
        {
            var heightConfiguration = new MetricAndImperialHeight(
                PreferredUnit.ToMeasurementUnit(),
                ParseCurrentInputInCm(DisplayHeightInCm),
                ParseCurrentInputInFeetAndInches(DisplayHeightInFeet, DisplayHeightInInches));
            
            await _configurationService.SetConfiguration(
                ConfigurationKeys.UserHeight,
                heightConfiguration);

            // The stored value becomes the new comparison baseline, so CanStore turns false until
            // the next edit.
            _currentHeightReadFromConfiguration = heightConfiguration.CreateCopy();

            _hasHeightConfiguration = true;
            // Raised after storing so a listener can re-evaluate its button states.
            OnHeightChangedEvent();
        }
        
        public bool CanStore()
        {
            if (!HasValues())
            {
                return false;
            }
            
            // Built the same way Store builds it, so CanStore is true exactly when storing would
            // write a height different from the baseline by the type's Equals.
            var currentHeightInConfiguration =  new MetricAndImperialHeight(
                PreferredUnit.ToMeasurementUnit(),
                ParseCurrentInputInCm(DisplayHeightInCm),
                ParseCurrentInputInFeetAndInches(DisplayHeightInFeet, DisplayHeightInInches));
            
            return !currentHeightInConfiguration.Equals(_currentHeightReadFromConfiguration);
        }
        
        public bool HasValues()
        {
            // All three fields must parse; an empty field after Reset fails here.
            return IsParsable(DisplayHeightInCm, CultureInfo.CurrentUICulture)
                   && IsParsable(DisplayHeightInFeet, CultureInfo.CurrentCulture)
                   && IsParsable(DisplayHeightInInches, CultureInfo.CurrentCulture);
        }

        public async Task Reset()
        {
            // Unit goes back to centimetres and the stored entry is deleted before the fields are
            // cleared; the three clears each raise HeightChangedEvent because loading has already
            // finished.
            PreferredUnit = MeasurementUnit.Centimeters.ToSymbol();

            await _configurationService.DeleteConfiguration<MetricAndImperialHeight>(ConfigurationKeys.UserHeight);
            _currentHeightReadFromConfiguration = null;
            _hasHeightConfiguration = false;
            DisplayHeightInCm = string.Empty;
            DisplayHeightInInches = string.Empty;
            DisplayHeightInFeet = string.Empty;
        }
        
        public bool CanReset() => _hasHeightConfiguration;
        
        /// <summary>
        /// Rounds to whole centimetres, e.g. "177.6" becomes 178.
        /// </summary>
        private double ParseCurrentInputInCm(string input) 
            => Math.Round(double.Parse(input, CultureInfo.CurrentUICulture));

        /// <summary>
        /// Feet are rounded before multiplying, inches are added unrounded: 5 ft and 10.4 in gives
        /// 5 * 12 + 10.4 = 70.4 inches.
        /// </summary>
        private double ParseCurrentInputInFeetAndInches(string feetInput, string inchesInput) 
            => Math.Round(double.Parse(feetInput)) * InchesInOneFoot + double.Parse(inchesInput);

        /// <summary>
        /// Accepts decimal, exponent and thousands-separator forms under the given culture.
        /// </summary>
        private static bool IsParsable(string input, IFormatProvider provider)
            => double.TryParse(input, NumberStyles.Float | NumberStyles.AllowThousands, provider, out _);
        
        /// <summary>
        /// Unparsable input is left as typed; otherwise it is rounded and the imperial fields are
        /// recomputed, e.g. 180 cm gives 180 / 2.54 = 70.87, rounded to 71 inches, shown as 5 ft 11
        /// in.
        /// </summary>
        private void SetHeightInCm()
        {
            if (!IsParsable(DisplayHeightInCm, CultureInfo.CurrentUICulture))
            {
                return;
            }
            
            var heightInCm = ParseCurrentInputInCm(DisplayHeightInCm);
            SetDisplayHeightInCm(heightInCm);
            SetDisplayHeightInFeetAndInches(ConvertFromCmToInches(heightInCm));
        }

        /// <summary>
        /// Both fields must parse; 5 ft 10 in gives 70 inches and 70 * 2.54 = 177.8, shown as 178
        /// cm.
        /// </summary>
        private void SetHeightInFeetAndInches()
        {
            if (!IsParsable(DisplayHeightInFeet, CultureInfo.CurrentCulture) || !IsParsable(DisplayHeightInInches, CultureInfo.CurrentCulture))
            {
                return;
            }
            
            var heightInInches = ParseCurrentInputInFeetAndInches(DisplayHeightInFeet, DisplayHeightInInches);
            
            SetDisplayHeightInCm(ConvertFromInchesToCm(heightInInches));
            SetDisplayHeightInFeetAndInches(heightInInches);
        }

        private void SetDisplayHeightInCm(double heightInCm) 
            => DisplayHeightInCm = heightInCm.ToString(NumberFormatString, CultureInfo.CurrentUICulture);

        /// <summary>
        /// Splits total inches into whole feet and a remainder, e.g. 70.4 gives feet 5 and inches
        /// 10.4, displayed as "10" by the F0 format.
        /// </summary>
        private void SetDisplayHeightInFeetAndInches(double heightInInches)
        {
            var feet = Math.Floor(heightInInches / InchesInOneFoot);
            var inches = heightInInches % InchesInOneFoot;
            
            DisplayHeightInFeet = feet.ToString(CultureInfo.CurrentUICulture);
            DisplayHeightInInches = inches.ToString(NumberFormatString, CultureInfo.CurrentUICulture);
        }
        
        private double ConvertFromCmToInches(double input) => Math.Round(input / CmToInchConversionFactor);
        
        private double ConvertFromInchesToCm(double currentHeightValue) => Math.Round(currentHeightValue * CmToInchConversionFactor);
        
        protected virtual void OnHeightChangedEvent() => HeightChangedEvent?.Invoke(this, EventArgs.Empty);
    }
}
