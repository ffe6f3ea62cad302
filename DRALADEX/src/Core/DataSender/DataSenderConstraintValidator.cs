using DRALADEX.Core.DataSender.Contracts;

namespace DRALADEX.Core.DataSender;

/// <summary>
/// DataSenderConstraintValidator of the app.
/// </summary>
public class DataSenderConstraintValidator : IDataSenderConstraintValidator
{
}
