/*
 * Holds four style names as string constants, whose values compile into each caller.
 */
namespace Component.DigitalAssistant;

public static class ChatStyles
{
    public const string MainStyle = "mainStyle";
    public const string OptionStyle = "optionStyle";
    public const string SolutionStyle = "solutionStyle";
    public const string ExceptionStyle = "exceptionStyle";
}
