using Component.Telecare.Lessons.Models;

namespace Component.Telecare.Lessons.Services.Interfaces;

/// <summary>
/// The lessons kept on the phone.
/// </summary>
public interface IHearingLessonDetailLocalDataManager
{
    Task<IList<HearingLessonDetail>> Get();

    Task Set(IList<HearingLessonDetail> lessons);
}
