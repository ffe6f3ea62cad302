using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Component.Contracts;

namespace Component.UI.Elements.Mvvm
{
    /// <summary>
    /// Base of the view models: raises property changes and gives access to the UI thread.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Creates the view model.
        /// </summary>
        protected ViewModelBase(IUiThreadService uiThreadService)
        {
            UiThreadService = uiThreadService;
        }

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs work on the UI thread.
        /// </summary>
        protected IUiThreadService UiThreadService { get; }

        /// <summary>
        /// Prepares the view model; does nothing unless overridden.
        /// </summary>
        public virtual Task Initialize() => Task.CompletedTask;

        /// <summary>
        /// Stores the value and raises PropertyChanged when it differs from the old one.
        /// </summary>
        /// <returns>Whether the value changed.</returns>
        protected bool SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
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
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
