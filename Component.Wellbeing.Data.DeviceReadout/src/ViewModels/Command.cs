/*
 * Wraps a parameterless action and availability check as an ICommand; CanExecute and Execute both
 * ignore the command parameter and simply invoke the stored delegates.
 */
using System;
using System.Windows.Input;

namespace Component.Wellbeing.Data.DeviceReadout.ViewModels;

public class Command : ICommand
{
    private readonly Action _execute;
    private readonly Func<bool> _canExecute;
    public event EventHandler? CanExecuteChanged;

    public Command(Action execute, Func<bool> canExecute)
    {
        _execute = execute;
        _canExecute = canExecute;
    }

    public bool CanExecute(object parameter)
    {
        return _canExecute.Invoke();
    }

    public void Execute(object parameter)
    {
        _execute.Invoke();
    }
}
