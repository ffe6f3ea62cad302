// Stand-in for the Mopups package (popup pages over MAUI; not served by the registry).
using Mopups.Interfaces;

namespace Mopups.Services
{
    /// <summary>
    /// The process-wide popup stack.
    /// </summary>
    public static class MopupService
    {
        public static IPopupNavigation Instance { get; } = new PopupNavigation();
    }
}
