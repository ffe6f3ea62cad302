/*
 * Fluent builder for LogMessage. The With methods store the type and the text on the builder and
 * return the same instance for chaining. Build stamps the provider's current time, and any field
 * that was never set stays null.
 */
using Component.Contracts;
using RENBEVIA.Foundation.Logger;

namespace DRALADEX.Core.DebugPages.Services;

internal class LogMessageBuilder
{
    private readonly IDateTimeProvider _dateTimeProvider;
    private string _logMessageType;
    private string _message;

    public LogMessageBuilder(IDateTimeProvider dateTimeProvider)
    {
        _dateTimeProvider = dateTimeProvider;
    }

    public LogMessage Build()
    {
        return new LogMessage
        {
            Timestamp = _dateTimeProvider.Now,
            Content = _message,
            Type = _logMessageType,
        };
    }

    public LogMessageBuilder WithLogMessageType(LogMessageType logMessageType)
    {
        // The enum overload stores the enum's name, so Type compares equal to type.ToString()
        // checks such as the filter in LogViewModel.
        return WithLogMessageType(logMessageType.ToString());
    }

    public LogMessageBuilder WithLogMessageType(string logMessageType)
    {
        _logMessageType = logMessageType;
        return this;
    }

    public LogMessageBuilder WithMessage(string message)
    {
        _message = message;
        return this;
    }
}
