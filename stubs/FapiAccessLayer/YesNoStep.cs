// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer
{
    /// <summary>
    /// Steps of a no/yes parameter.
    /// </summary>
    public enum YesNoStep
    {
        No,
        Yes
    }
}
