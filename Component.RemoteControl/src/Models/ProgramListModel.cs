/*
 * Wraps a stored Program for display in a program list and adds an icon, a selection flag, a focus
 * flag and an editable name. The user-defined name is read from and written straight into the
 * wrapped Program, so Program must be set before that property is used.
 */
using Component.RemoteControl.Helpers;

namespace Component.RemoteControl.Models
{
    public class ProgramListModel : BindableBase
    {
        private bool _isSelected;
        private bool _shouldFocusProgram;
        private string _editableProgramName;
        private Program _program;

        public int ProgramId { get; set; }
        public string ProgramName { get; set; }

        public Program Program { get => _program; set => Set(ref _program, value); }
        public string Icon { get; set; }
        public string EditableProgramName
        {
            get => _editableProgramName;
            set => Set(ref _editableProgramName, value);
        }

        public string UserDefinedProgramName
        {
            // Throws NullReferenceException while Program is null.
            get => Program.UserDefinedName;
            set
            {
                Program.UserDefinedName = value;
                OnPropertyChanged();
            }
        }

        public bool ShouldFocusProgram
        {
            get => _shouldFocusProgram;
            set => Set(ref _shouldFocusProgram, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Returns early when the value is unchanged, so no notification is raised for it.
                if (_isSelected == value) return;
                _isSelected = value;
                OnPropertyChanged();
            }
        }

        public ProgramListModel(string icon)
        {
            Icon = icon;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the clone shares the same Program object.
        /// Setting UserDefinedProgramName on either copy changes the name seen by both.
        /// </summary>
        public ProgramListModel Clone()
        {
            return (ProgramListModel)MemberwiseClone();
        }
    }

}
