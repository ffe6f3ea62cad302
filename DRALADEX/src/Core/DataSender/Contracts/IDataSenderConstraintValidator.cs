namespace DRALADEX.Core.DataSender.Contracts;

/// <summary>
/// DataSenderConstraintValidator of the app.
/// </summary>
public interface IDataSenderConstraintValidator
{
}
