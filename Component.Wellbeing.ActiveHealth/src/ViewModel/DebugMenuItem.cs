/*
 * One debug menu row: an entry identifier, a label and the command run when the row is chosen.
 * Only the command is fixed after construction.
 */
using Component.Contracts.Commands;
using Component.Wellbeing.ActiveHealth.Helper;

namespace Component.Wellbeing.ActiveHealth.ViewModel;

public class DebugMenuItem
{
    public string Label { get; set; }
    public ICommand Command { get; }
    public WellbeingDebugMenuEntries Id { get; set; }

    public DebugMenuItem(WellbeingDebugMenuEntries id, string label, ICommand command)
    {
        Id = id;
        Label = label;
        Command = command;
    }
}
