using Component.Wellbeing.Abstractions.Models.Theming;
using System.Collections.Generic;

namespace Component.Wellbeing.Abstractions.Interfaces
{
    /// <summary>
    /// Implementations fill the caller-owned dictionary in place; keys already present may be
    /// overwritten.
    /// </summary>
    public interface IResourceInitializer
    {
        /// <summary>
        /// Initializes and populates the resource dictionary by using the given theming.
        /// </summary>
        void InitializeResources(
            WellbeingTheme wellbeingTheme,
            IDictionary<string, object> resourceDictionary);
    }
}
