/*
 * Holds the bindable state of the home screen: a title, the current tab content, the selected
 * program entry, whether program switching is offered, and a visibility flag for each feature tab,
 * most of which also have a grid width. Every setter goes through the base class's Set, so this
 * class leaves change notification to the base class. SetDefaultTabSize hides every tab and sets
 * each width to zero, which gives a caller a blank layout before it reveals and sizes the tabs
 * that apply.
 */
using Component.RemoteControl.Helpers;

namespace Component.RemoteControl.Models
{
    internal class HomeModel : BindableBase
    {
        /// <summary>
        /// Grid widths are strings, not numbers; SetDefaultTabSize uses "0" as the width of a
        /// hidden tab.
        /// </summary>
        private string _volumeGridWidth;
        private string _directionalHearingTabGridWidth;
        private bool _isDirectionalHearingTabVisible;
        private bool _isVolumeTabVisible;
        /// <summary>
        /// The CROS/BiCROS tab has a visibility flag but no matching width property, unlike the
        /// other tabs.
        /// </summary>
        private bool _isCrosBiCrosTabVisible;
        private bool _isTinnitusTabVisible;
        private bool _isSoundBalanceTabVisible;
        private bool _isStreamingTabVisible;
        private string _tinnitusGridWidth;
        private string _soundBalanceGridWidth;
        private string _streamingTabGridWidth;
        private TabContent _tabContent;
        private string _title;
        private ProgramListModel _currentProgramListModel;
        private bool _programSwitchAvailable;

        public string Title
        {
            get => _title;
            set => Set(ref _title, value);
        }
        public TabContent TabContent
        {
            get => _tabContent;
            set => Set(ref _tabContent, value);
        }

        public bool IsVolumeTabVisible
        {
            get => _isVolumeTabVisible;
            set => Set(ref _isVolumeTabVisible, value);
        }

        public bool IsCrosBiCrosTabVisible
        {
            get => _isCrosBiCrosTabVisible;
            set => Set(ref _isCrosBiCrosTabVisible, value);
        }

        public string VolumeGridWidth
        {
            get => _volumeGridWidth;
            set => Set(ref _volumeGridWidth, value);
        }

        public bool IsTinnitusTabVisible
        {
            get => _isTinnitusTabVisible;
            set => Set(ref _isTinnitusTabVisible, value);
        }

        public string TinnitusGridWidth
        {
            get => _tinnitusGridWidth;
            set => Set(ref _tinnitusGridWidth, value);
        }

        public bool IsSoundBalanceTabVisible
        {
            get => _isSoundBalanceTabVisible;
            set => Set(ref _isSoundBalanceTabVisible, value);
        }

        public string SoundBalanceGridWidth
        {
            get => _soundBalanceGridWidth;
            set => Set(ref _soundBalanceGridWidth, value);
        }

        public bool IsStreamingTabVisible
        {
            get => _isStreamingTabVisible;
            set => Set(ref _isStreamingTabVisible, value);
        }

        public string StreamingTabGridWidth
        {
            get => _streamingTabGridWidth;
            set => Set(ref _streamingTabGridWidth, value);
        }

        public bool IsDirectionalHearingTabVisible
        {
            get => _isDirectionalHearingTabVisible;
            set => Set(ref _isDirectionalHearingTabVisible, value);
        }

        public string DirectionalHearingTabGridWidth
        {
            get => _directionalHearingTabGridWidth;
            set => Set(ref _directionalHearingTabGridWidth, value);
        }

        /// <summary>
        /// Set runs only when the whole entry is replaced; changes inside the referenced
        /// ProgramListModel raise that object's own notifications, not this one's.
        /// </summary>
        public ProgramListModel CurrentProgramListModel
        {
            get => _currentProgramListModel;
            set => Set(ref _currentProgramListModel, value);
        }

        public bool ProgramSwitchAvailable
        {
            get => _programSwitchAvailable;
            set => Set(ref _programSwitchAvailable, value);
        }

        /// <summary>
        /// Hides all six feature tabs and sets the five width properties to "0". Title, TabContent,
        /// CurrentProgramListModel and ProgramSwitchAvailable are left untouched, so only the tab
        /// layout is reset.
        /// </summary>
        public void SetDefaultTabSize()
        {
            IsVolumeTabVisible = false;
            VolumeGridWidth = "0";
            IsCrosBiCrosTabVisible = false;
            IsTinnitusTabVisible = false;
            TinnitusGridWidth = "0";
            IsSoundBalanceTabVisible = false;
            SoundBalanceGridWidth = "0";
            IsStreamingTabVisible = false;
            StreamingTabGridWidth = "0";
            IsDirectionalHearingTabVisible = false;
            DirectionalHearingTabGridWidth = "0";
        }
    }
}
