using Component.Telecare.Lessons.Models;
using Component.Telecare.Lessons.Services.Interfaces;
using Newtonsoft.Json;

namespace Component.Telecare.Lessons.Services;

/// <summary>
/// Stores each lesson as JSON under its id.
/// </summary>
public class HearingLessonDetailLocalDataManager(ILessonDatabaseService lessonDatabaseService) : IHearingLessonDetailLocalDataManager
{
    public async Task<IList<HearingLessonDetail>> Get()
    {
        return (await lessonDatabaseService.GetEntries())
            .Select(entry => JsonConvert.DeserializeObject<HearingLessonDetail>(entry.Json))
            .ToList();
    }

    public Task Set(IList<HearingLessonDetail> lessons)
    {
        return lessonDatabaseService.ReplaceEntries(lessons.Select(lesson => new LessonEntry { LessonId = lesson.LessonId, Json = JsonConvert.SerializeObject(lesson) }));
    }
}
