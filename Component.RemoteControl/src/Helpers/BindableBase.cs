using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Component.RemoteControl.Helpers;

/// <summary>
/// Raises PropertyChanged when a property gets a new value.
/// </summary>
public class BindableBase : INotifyPropertyChanged
{
    /// <summary>
    /// Raised when a property changed.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Sets the field and raises PropertyChanged; false when the value was already set.
    /// </summary>
    protected bool Set<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return false;
        }

        field = value;
        OnPropertyChanged(propertyName);
        return true;
    }

    /// <summary>
    /// Raises PropertyChanged for the property.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
