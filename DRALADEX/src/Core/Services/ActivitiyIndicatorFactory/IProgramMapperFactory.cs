namespace DRALADEX.Core.Services.ActivitiyIndicatorFactory;

/// <summary>
/// ProgramMapperFactory of the app.
/// </summary>
public interface IProgramMapperFactory
{
}
