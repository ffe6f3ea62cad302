using Component.Http.Services.HttpManager;

namespace Component.Telecare.Core.Abstractions;

/// <summary>
/// The error dialog texts for each failed call state: the states with texts of their own, every
/// other failure the generic request error.
/// </summary>
public static class HttpErrorCodeMapper
{
    private static readonly ErrorMessageMapping RequestErrorMapping = new("HttpErrorMessages_HttpRequestError_Title", "HttpErrorMessages_HttpRequestError_Message");

    public static IReadOnlyDictionary<HttpOperationResultState, ErrorMessageMapping> ErrorCodeToMessageMapping { get; } =
        Enum.GetValues<HttpOperationResultState>()
            .Where(state => state is not (HttpOperationResultState.Default or HttpOperationResultState.Ok))
            .Distinct()
            .ToDictionary(state => state, state => state switch
            {
                HttpOperationResultState.Unauthorized => new ErrorMessageMapping("HttpErrorMessages_UnauthorizedRequest_Title", "HttpErrorMessages_UnauthorizedRequest_Message"),
                HttpOperationResultState.BadRequest => new ErrorMessageMapping("HttpErrorMessages_BadRequest_Title", "HttpErrorMessages_BadRequest_Message"),
                HttpOperationResultState.InternalServerError => new ErrorMessageMapping("HttpErrorMessages_InternalServerError_Title", "HttpErrorMessages_InternalServerError_Message"),
                HttpOperationResultState.RequestError => new ErrorMessageMapping("HttpErrorMessages_ShowNoInternetConnection_Title", "HttpErrorMessages_ShowNoInternetConnection_Message"),
                _ => RequestErrorMapping
            });
}
