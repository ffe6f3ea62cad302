using Component.Http.Services.HttpManager;

namespace Component.Telecare.Core.Abstractions.Models;

/// <summary>
/// The professional's information with the state of the call that fetched it.
/// </summary>
public class HcpInformationWrapper
{
    public HcpInformation HcpInformation { get; set; }

    public HttpOperationResultState ResultState { get; set; }
}
