/*
 * Defines the route strings for the training page and the questionnaire page, both under one
 * shared path prefix.
 */
namespace Component.Telecare.DailySatisfaction
{
    public static class NavigationPaths
    {
        public static string DailySatisfaction { get; } = "/telecare.dailysatisfaction/training";

        public static string DailySatisfactionQuestionnaire { get; } = "/telecare.dailysatisfaction/Questionnaire";
    }
}
