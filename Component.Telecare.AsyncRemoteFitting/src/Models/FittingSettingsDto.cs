/*
 * Carries the result of deserializing a downloaded fitting file: serial numbers plus right-side
 * and left-side FapiRequests, or the exception on failure. IsSuccess starts true and has a private
 * setter. CreateDefaultDto is the only member shown that sets it false. It pairs the failure with
 * an empty serial-number dictionary and both requests null.
 */
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.Telecare.AsyncRemoteFitting.Models;

public class FittingSettingsDto
{
    public FittingSettingsDto(Dictionary<string, string> serialNumbers, FapiRequest rightFapiRequest, FapiRequest leftFapiRequest)
    {
        SerialNumbers = serialNumbers;
        RightFapiRequest = rightFapiRequest;
        LeftFapiRequest = leftFapiRequest;
    }

    public bool IsSuccess { get; private set; } = true;
    public Dictionary<string, string> SerialNumbers { get; }
    public FapiRequest RightFapiRequest { get; }
    public FapiRequest LeftFapiRequest { get; }
    public Exception Exception { get; private set; }
    public static FittingSettingsDto CreateDefaultDto(Exception ex)
    {
        return new FittingSettingsDto(new Dictionary<string, string>(), null, null) { IsSuccess = false, Exception = ex };
    }
}
