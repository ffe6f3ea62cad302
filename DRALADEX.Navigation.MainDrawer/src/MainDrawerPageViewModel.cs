using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Navigation.MainDrawer
{
    /// <summary>
    /// The view model of the app's drawer page.
    /// </summary>
    public class MainDrawerPageViewModel : PropertyChangedHandlerBase
    {
        /// <summary>
        /// The drawer's menu.
        /// </summary>
        public MasterPageViewModel MasterPageViewModel { get; } = new();
    }
}
