// Stand-in for the product's backend servers: the hearing lessons and daily satisfaction server.
using System.Text.Json.Nodes;

namespace Backend.Areas;

/// <summary>
/// The hearing lessons (rated ones marked for the patient) and their ratings, and the daily
/// satisfaction ratings with the follow-up question an answer leads to. Every call carries the token
/// issued at connect.
/// </summary>
public static class TelecareLessonsEndpoints
{
    /// <summary>
    /// Maps the lessons and satisfaction calls.
    /// </summary>
    public static void MapTelecareLessons(this WebApplication app)
    {
        var api = app.MapGroup("/api/app").RequireToken();

        api.MapGet("/hearing-lessons", (HttpContext context, BackendStore store) =>
            Results.Json(store.Read(data =>
            {
                var rated = (TelecareChatEndpoints.PatientOf(data, context)?["LessonRatings"]?.AsArray() ?? new JsonArray()).Select(rating => (int)rating["LessonId"]).ToHashSet();
                return new JsonArray(BackendStore.ArrayOf(data, "Lessons").Select(lesson =>
                {
                    var copy = lesson.DeepClone();
                    copy["IsRated"] = rated.Contains((int)lesson["LessonId"]);
                    return copy;
                }).ToArray());
            })));

        api.MapPost("/hearing-lessons/rating", (JsonObject rating, HttpContext context, BackendStore store) =>
        {
            var stored = store.Write(data =>
            {
                if (BackendStore.ArrayOf(data, "Lessons").All(lesson => (int)lesson["LessonId"] != (int?)rating["LessonId"]))
                {
                    return null;
                }

                var entry = new JsonObject { ["LessonId"] = rating["LessonId"]?.DeepClone(), ["Rating"] = rating["Rating"]?.DeepClone(), ["RatedOn"] = DateTime.UtcNow };
                BackendStore.ArrayOf(TelecareChatEndpoints.PatientOf(data, context), "LessonRatings").Add(entry);
                return entry;
            });
            return stored == null ? Results.NotFound() : Results.Ok();
        });

        api.MapPost("/daily-satisfaction/rating", (JsonObject satisfactionResponse, HttpContext context, BackendStore store) =>
        {
            var question = store.Write(data =>
            {
                BackendStore.ArrayOf(TelecareChatEndpoints.PatientOf(data, context), "SatisfactionRatings").Add(new JsonObject
                {
                    ["SatisfactionRating"] = satisfactionResponse["SatisfactionRating"]?.DeepClone(),
                    ["QuestionAnswerResponses"] = satisfactionResponse["QuestionAnswerResponses"]?.DeepClone(),
                    ["RatedOn"] = DateTime.UtcNow
                });
                return NextQuestion(BackendStore.ArrayOf(data, "DailySatisfactionQuestions"), satisfactionResponse);
            });
            return question == null ? Results.Ok() : Results.Json(question);
        });
    }

    /// <summary>
    /// The question the last answer leads to; with no answers, the first question unless the
    /// wearer is happy (rating 3); else none.
    /// </summary>
    private static JsonNode NextQuestion(JsonArray questions, JsonObject satisfactionResponse)
    {
        var answers = satisfactionResponse["QuestionAnswerResponses"]?.AsArray();
        if (answers == null || answers.Count == 0)
        {
            var rating = satisfactionResponse["SatisfactionRating"];
            var happy = rating?.GetValueKind() == System.Text.Json.JsonValueKind.String ? (string)rating == "Happy" : (int?)rating == 3;
            return happy ? null : questions.FirstOrDefault();
        }

        var last = answers[^1];
        var nextQuestionId = questions.FirstOrDefault(question => (int)question["QuestionId"] == (int)last["QuestionId"])?["Options"]?.AsArray()
            .FirstOrDefault(option => (int)option["OptionId"] == (int)last["OptionId"])?["NextQuestionId"];
        return nextQuestionId == null ? null : questions.FirstOrDefault(question => (int)question["QuestionId"] == (int)nextQuestionId);
    }
}
