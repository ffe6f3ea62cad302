using System;
using System.Threading.Tasks;
using Component.Wellbeing.Abstractions.Models;

namespace Component.Wellbeing.Abstractions.Interfaces
{
    
    /// <summary>
    /// Represent a standard way of checking if the component is active or create listeners for 
    /// when the component changes its active status.
    /// </summary>
    public interface IWellbeingComponentStateHandler
    {
        /// <summary>
        /// Get information about the component's state
        /// </summary>
        /// <returns>The active status</returns>
        public Task<bool> IsActive();

        /// <summary>
        /// It represents an event that is raised when the activity has
        /// changed.
        /// </summary>
        public event EventHandler<IsActiveChangedEventArgs> IsActiveChanged;
    }
}
