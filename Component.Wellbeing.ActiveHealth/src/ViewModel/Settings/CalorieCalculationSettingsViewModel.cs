/*
 * Coordinates the height and weight editors on a settings screen and exposes Reset and Save
 * commands for both. It subscribes to each child's change event so the Save state is recomputed
 * whenever an entry changes. Initialize must run before the commands are used: it loads both
 * children, computes both button states and only then creates the commands. After a reset or save
 * it shows a confirmation toast and re-evaluates both states, because each operation changes the
 * stored configuration the states depend on.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using Component.Command;
using Component.Contracts;
using Component.Contracts.Commands;
using Component.UI.Elements.Interfaces;

namespace Component.Wellbeing.ActiveHealth.ViewModel.Settings
{
    public class CalorieCalculationSettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing value for the Reset command's can-execute check; it is recomputed only on init
        /// and after a reset or save, not on every edit.
        /// </summary>
        private bool _canResetUserValues;
        /// <summary>
        /// Backing value for the Save command's can-execute check; edits, init, reset and save all
        /// recompute it.
        /// </summary>
        private bool _canStoreUserValues;
        private readonly IToastBuilder _toastBuilder;
        private string _resetToastMessage;
        private string _savedToastMessage;
        private HeightSettingsViewModel _heightSettingsViewModel;
        private IAsyncCommand _resetUserValuesCommand;
        private bool _showResetToast;
        private bool _showSavedToast;
        private IAsyncCommand _storeUserValuesCommand;
        private WeightSettingsViewModel _weightSettingsViewModel;
        
        public double ToggleWidth => 90.0;

        public bool ShowSavedToast
        {
            get => _showSavedToast;
            set => SetValue(ref _showSavedToast, value);
        }

        public bool ShowResetToast
        {
            get => _showResetToast;
            set => SetValue(ref _showResetToast, value);
        }

        public bool CanResetUserValues
        {
            get => _canResetUserValues;
            set => SetValue(ref _canResetUserValues, value);
        }

        public bool CanStoreUserValues
        {
            get => _canStoreUserValues;
            set => SetValue(ref _canStoreUserValues, value);
        }

        public HeightSettingsViewModel HeightSettingsViewModel
        {
            get => _heightSettingsViewModel;
            set => SetValue(ref _heightSettingsViewModel, value);
        }

        public WeightSettingsViewModel WeightSettingsViewModel
        {
            get => _weightSettingsViewModel;
            set => SetValue(ref _weightSettingsViewModel, value);
        }
        
        public IAsyncCommand ResetUserValuesCommand
        {
            get => _resetUserValuesCommand;
            set => SetValue(ref _resetUserValuesCommand, value);
        }
        
        public IAsyncCommand StoreUserValuesCommand
        {
            get => _storeUserValuesCommand;
            set => SetValue(ref _storeUserValuesCommand, value);
        }

        /// <summary>
        /// Change events are wired here, but the children are not loaded until Initialize runs.
        /// </summary>
        public CalorieCalculationSettingsViewModel(
            IUiThreadService uiThreadService,
            IToastBuilder toastBuilder,
            ILocalizationService localizationService,
            HeightSettingsViewModel heightSettingsViewModel,
            WeightSettingsViewModel weightSettingsViewModel) : base(uiThreadService)
        {
            _toastBuilder = toastBuilder;
            _heightSettingsViewModel = heightSettingsViewModel;
            // Only the Save state reacts to edits, since editing does not change whether a stored
            // configuration exists.
            _heightSettingsViewModel.HeightChangedEvent += OnHeightValueChanged;
            _weightSettingsViewModel = weightSettingsViewModel;
            _weightSettingsViewModel.WeightChangedEvent += OnWeightValueChanged;
            // Both toast texts are looked up once here and reused for every toast.
            _savedToastMessage = localizationService.GetLocalizedString("Personal_Parameters_Saved");
            _resetToastMessage = localizationService.GetLocalizedString("Personal_Parameters_Reset");
        }

        /// <summary>
        /// Children are initialized first so their stored values and configuration flags exist
        /// before the button states are computed from them.
        /// </summary>
        public override async Task Initialize()
        {
            await HeightSettingsViewModel.Initialize();
            await WeightSettingsViewModel.Initialize();
            UpdateSaveButtonState();
            UpdateResetButtonState();
            // Commands are created last; until Initialize completes, both command properties are
            // null.
            InitializeCommands();
        }

        private void UpdateResetButtonState()
        {
            // Reset is offered only when both height and weight report a stored configuration.
            CanResetUserValues = _heightSettingsViewModel.CanReset() && _weightSettingsViewModel.CanReset();
        }

        private void OnHeightValueChanged(object sender, EventArgs e)
        {
            UpdateSaveButtonState();
        }

        private void OnWeightValueChanged(object sender, EventArgs e)
        {
            UpdateSaveButtonState();
        }
              
        private void InitializeCommands()
        {
            // The can-execute lambdas read the cached flags rather than querying the children
            // again.
            ResetUserValuesCommand = new AsyncCommand(_ => ResetHeightAndWeight(), _ => CanResetUserValues);
            StoreUserValuesCommand = new AsyncCommand(_ => SaveUserValues(), _ => CanStoreUserValues);
        }
        
        /// <summary>
        /// Height is reset before weight; the button states are refreshed only after the toast's
        /// Show task completes.
        /// </summary>
        private async Task ResetHeightAndWeight()
        {
            await _heightSettingsViewModel.Reset();
            await _weightSettingsViewModel.Reset();

            // Same toast style as the save confirmation, differing only in message.
            await _toastBuilder.Create()
                .WithMessage(_resetToastMessage)
                .WithBackgroundColor(Color.FromArgb(0, 136, 88))
                .WithTextColor(Color.White)
                .WithHasNavBarTranslation(true)
                .Show();
            
            // After a reset no configuration is stored, so Reset becomes unavailable, and Save
            // follows the children's cleared input.
            UpdateResetButtonState();
            UpdateSaveButtonState();
        }

        /// <summary>
        /// Both children store their current input; Save is gated by CanStoreUserValues, which
        /// requires parsable values in both.
        /// </summary>
        private async Task SaveUserValues()
        {
            await _heightSettingsViewModel.Store();
            await _weightSettingsViewModel.Store();
            
            await _toastBuilder.Create()
                .WithMessage(_savedToastMessage)
                .WithBackgroundColor(Color.FromArgb(0, 136, 88))
                .WithTextColor(Color.White)
                .WithHasNavBarTranslation(true)
                .Show();
            
            // Refreshing here enables Reset (a configuration now exists) and usually disables
            // Save, since the input now matches what was stored.
            UpdateResetButtonState();
            UpdateSaveButtonState();
        }
        
        private void UpdateSaveButtonState()
        {
            // Both editors must hold parsable input, but only one needs to differ from its stored
            // value: an edited weight with an unchanged height still enables Save.
            var canSave = _heightSettingsViewModel.HasValues() && _weightSettingsViewModel.HasValues();
            CanStoreUserValues = canSave && (_heightSettingsViewModel.CanStore() || _weightSettingsViewModel.CanStore());
        }
    }
}
