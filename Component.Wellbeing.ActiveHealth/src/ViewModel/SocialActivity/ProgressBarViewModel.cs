/*
 * Tracks a progress value against a maximum and exposes the derived values a progress bar binds
 * to. Update stores the maximum and then sets the progress. The progress setter raises change
 * notifications for the remaining amount and the full flag. The primary text colour is read from
 * the active theme once, during Initialize.
 */
using System.Drawing;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.Interfaces;

namespace Component.Wellbeing.ActiveHealth.ViewModel.SocialActivity
{
    public class ProgressBarViewModel : ViewModelBase
    {
        private readonly IThemeProvider _themeProvider;
        private Color _primaryTextColor;
        private int _progressBarStatus;
        private int _maxProgressBarValue;

        public ProgressBarViewModel(IUiThreadService uiThreadService, IThemeProvider themeProvider) : base(uiThreadService)
        {
            _themeProvider = themeProvider;
            // Starts at 1 so that a fresh bar with progress 0 is not full and has 1 remaining
            // before the first Update.
            _maxProgressBarValue = 1;
        }

        public override async Task Initialize()
        {
            // This writes the field directly, so no change notification fires for PrimaryTextColor
            // here.
            _primaryTextColor = _themeProvider.ActiveColorMapping.DailyGoals_ProgressPrimaryTextColor;
            await base.Initialize();
        }

        public int ProgressBarStatus
        {
            get => _progressBarStatus;
            set
            {
                SetValue(ref _progressBarStatus, value);
                // These derived properties have no backing fields, so they must be re-raised here;
                // because the raises are unconditional, they also refresh after Update changes
                // only the maximum.
                OnPropertyChanged(nameof(ProgressBarStatusInverse));
                OnPropertyChanged(nameof(IsBarFull));
            }
        }

        /// <summary>
        /// This is an exact equality check, so progress above the maximum, such as 6 of 5, does not
        /// count as full.
        /// </summary>
        public bool IsBarFull => ProgressBarStatus == _maxProgressBarValue;

        /// <summary>
        /// Example: progress 3 with maximum 5 gives 2.
        /// </summary>
        public int ProgressBarStatusInverse => _maxProgressBarValue - _progressBarStatus;

        public Color PrimaryTextColor
        {
            get => _primaryTextColor;
            set => SetValue(ref _primaryTextColor, value);
        }

        public void Update(int progress, int maxProgress)
        {
            // The maximum is stored before the progress setter runs, so the notifications it
            // raises already see the new maximum.
            _maxProgressBarValue = maxProgress;
            ProgressBarStatus = progress;
        }
    }
}
