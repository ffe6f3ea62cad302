namespace DRALADEX.Core.Services.Repositories;

/// <summary>
/// PracticeInfoRepository of the app.
/// </summary>
public interface IPracticeInfoRepository
{
}
