/*
 * Converts between MAUI's PermissionStatus and the abstraction PermissionStatus by member name,
 * falling back to Unknown in either direction when a name has no counterpart.
 */
using System.Diagnostics.CodeAnalysis;

namespace Component.Permission.Maui.Extension
{
    [ExcludeFromCodeCoverage]
    public static class MauiEssentialExtensions
    {
        /// <summary>
        /// Convert Maui Essentials Permission Status To Permission Status
        /// </summary>
        public static Abstractions.Enums.PermissionStatus ToPermissionStatus(this Microsoft.Maui.ApplicationModel.PermissionStatus permissionStatus)
        {
            // Matching goes through the ToString name, so a member present in both enums maps
            // across; for example, Granted becomes Granted. If the name is missing from the target
            // enum, TryParse fails and Unknown is returned.
            if (Enum.TryParse(permissionStatus.ToString(), out Abstractions.Enums.PermissionStatus result))
            {
                return result;
            }

            return Abstractions.Enums.PermissionStatus.Unknown;
        }

        /// <summary>
        /// Convert Permission Status To Maui Essentials Permission Status
        /// </summary>
        public static Microsoft.Maui.ApplicationModel.PermissionStatus ToEnumPermissionStatus(Abstractions.Enums.PermissionStatus permissionStatus)
        {
            if (Enum.TryParse(permissionStatus.ToString(), out Microsoft.Maui.ApplicationModel.PermissionStatus result))
            {
                return result;
            }

            return Microsoft.Maui.ApplicationModel.PermissionStatus.Unknown;
        }
    }
}
