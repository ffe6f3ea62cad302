using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using FapiAccessLayer.ProductFapiService.Datalogging;
using FapiProtocol.Core.Contracts;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using FapiContract = FapiProtocol.Core.Models.FapiContract;

namespace Component.HaDataProvider.Tests.App;

/// <summary>
/// A hearing aid's FAPI link that offers the Datalogging service in Version and answers each read
/// of a logged parameter with its value from Log; a refused write answers nothing.
/// </summary>
internal sealed class DataloggingDevice : IFapiExtension
{
    public Version Version { get; set; } = new(16, 2);

    public bool RefusesWrites { get; set; }

    public Dictionary<string, FapiValue> Log { get; } = new();

    public FapiRequest Received { get; private set; }

    public event EventHandler<TransactionCounterChangedArgs> TransactionCounterChanged;

    public ValueTask<IEnumerable<IFapiContract>> GetContractsAsync(Side side, CancellationToken cancellationToken) =>
        new(new IFapiContract[] { new FapiContract(Service.Id, Version.Major, Version.Minor) });

    public Task<int> GetTransactionCounterAsync(Side side, CancellationToken cancellationToken) => Task.FromResult(0);

    public bool IsSupported(Side side) => true;

    public Task<bool> WriteDataAsync(Side side, FapiRequest fapiRequest, CancellationToken cancellationToken = default)
    {
        Received = fapiRequest;
        if (RefusesWrites)
        {
            return Task.FromResult(false);
        }

        foreach (var data in fapiRequest.Data.Values.SelectMany(dataSet => dataSet.Data).OfType<FapiRequestData>())
        {
            if (data.Identity.Mode == FapiAccessMode.ReadOnly && Log.TryGetValue(data.Identity.Identifier, out var value))
            {
                data.Value = value;
            }
        }

        return Task.FromResult(true);
    }
}
