using FapiAccessLayer;

namespace DRALADEX.Core.Services.HearingSystem;

/// <summary>
/// The app's callback for step values of the hearing aids' FAPI answers that the access layer does not know.
/// </summary>
public class UnknownStepCallback : IUnknownStepCallback
{
}
