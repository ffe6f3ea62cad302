namespace Component.Http.Services.HttpManager
{
    /// <summary>
    /// The state an HTTP call ended in. HTTP outcomes carry their status code; the states below 100
    /// are local ones, the call never reaching or never hearing from the server.
    /// </summary>
    public enum HttpOperationResultState
    {
        Default = 0,
        NotUsed = 1,
        Cancelled = 2,
        RequestError = 3,
        GenericError = 4,
        UnknownError = 5,
        HttpError = 6,
        Ok = 200,
        NoContent = 204,
        BadRequest = 400,
        Unauthorized = 401,
        NotFound = 404,
        Conflict = 409,
        PreconditionFailed = 412,
        InternalServerError = 500,
        OK = Ok,
        Success = Ok,
        UnauthorizedRequest = Unauthorized,
        AuthenticationError = Unauthorized,
        ServerError = InternalServerError
    }
}
