using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DRALADEX.Navigation.MVVM
{
    /// <summary>
    /// Base view model raising PropertyChanged when a property really changes.
    /// </summary>
    public abstract class PropertyChangedHandlerBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}
