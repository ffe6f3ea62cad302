/*
 * Reports data readout state. Callers can poll IsDataReadoutInProgress or subscribe to the readout
 * and last-sync events, and can fetch the latest sync value as a string.
 */
using System;
using System.Threading.Tasks;
using Component.Wellbeing.ActiveHealth.Models;

namespace Component.Wellbeing.ActiveHealth.Interfaces
{
    public interface IDataUpdatingInformationService
    {
        Task ShowDataUpdateInformationPopup();

        Task<string> GetLatestSyncValue();

        bool IsDataReadoutInProgress();

        event EventHandler<DataUpdateChangedEventArgs> DataUpdateChanged;

        event EventHandler<LastSyncChangedEventArgs> LastSyncChanged;
    }
}
