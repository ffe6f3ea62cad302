// Stand-in for the hearing-aid maker's FAPI access layer FapiAccessLayer (not served by any registry).
namespace FapiAccessLayer
{
    /// <summary>
    /// Told about answered step values the access layer does not know.
    /// </summary>
    public interface IUnknownStepCallback
    {
    }
}
