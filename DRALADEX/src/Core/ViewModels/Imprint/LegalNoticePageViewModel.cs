using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Imprint;

/// <summary>
/// View model of the LegalNoticePage page.
/// </summary>
public class LegalNoticePageViewModel : PropertyChangedHandlerBase
{
}
