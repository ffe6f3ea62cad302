// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer
{
    /// <summary>
    /// Steps of an off/on parameter.
    /// </summary>
    public enum OnOffLowercaseStep
    {
        off,
        on
    }
}
