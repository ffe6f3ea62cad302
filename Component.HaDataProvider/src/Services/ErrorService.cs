/*
 * Holds at most one current error message, built from an error definition with a type and
 * localized text, until Reset clears it.
 */
using Component.Contracts;
using Component.HaDataProvider.Models;
using Component.HaDataProvider.Utils;

namespace Component.HaDataProvider.Services
{
    public class ErrorService : IErrorService
    {
        private readonly ILocalizationService _localizationService;
        private ErrorMessage _errorMessage;

        public ErrorService(ILocalizationService localizationService)
        {
            _localizationService = localizationService;
        }

        /// <summary>
        /// Only the first definition since construction or the last Reset is kept; later calls are
        /// ignored until Reset. A definition the switch does not handle still produces a message,
        /// with ErrorType at its default and ErrorText null.
        /// </summary>
        public void SetErrorMessage(ErrorDefinition errorDefinition)
        {
            if (_errorMessage == null)
            {
                _errorMessage = new ErrorMessage { ErrorDefinition = errorDefinition };
                switch (errorDefinition)
                {
                    // Internet and Bluetooth errors are user errors; a failed consent sync is a
                    // system error.
                    case ErrorDefinition.InternetOff:
                        _errorMessage.ErrorType = ErrorType.UserError;
                        _errorMessage.ErrorText = _localizationService.GetLocalizedString(MessageKeys.InternetOff);
                        break;

                    case ErrorDefinition.BluetoothOff:
                        _errorMessage.ErrorType = ErrorType.UserError;
                        _errorMessage.ErrorText = _localizationService.GetLocalizedString(MessageKeys.BluetoothOff);
                        break;

                    case ErrorDefinition.ConsentSyncFailed:
                        _errorMessage.ErrorType = ErrorType.SystemError;
                        _errorMessage.ErrorText = _localizationService.GetLocalizedString(MessageKeys.ConsentSyncFailed);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns null when no error has been set.
        /// </summary>
        public ErrorMessage GetErrorMessage()
        {
            return _errorMessage;
        }

        public void Reset()
        {
            _errorMessage = null;
        }
    }
}
