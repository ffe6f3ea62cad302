using System;

namespace Component.Wellbeing.Abstractions.Models
{
    
    /// <summary>
    /// Represent the information passed when the
    /// component's active state changes. 
    /// </summary>
    public class IsActiveChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Active state before the change.
        /// </summary>
        public bool PreviousState { get; }

        /// <summary>
        /// Active state after the change
        /// </summary>
        public bool NewState { get; }

        /// <summary>
        /// No check that the two states differ, so an instance can carry equal values; handlers
        /// comparing them should not assume a change occurred.
        /// </summary>
        public IsActiveChangedEventArgs(bool previousState, bool newState)
        {
            this.PreviousState = previousState;
            this.NewState = newState;
        }
    }
}
