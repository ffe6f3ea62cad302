/*
 * Contract for sharing wearing time data keyed by string and requesting a push, with events
 * signalling a push request and its boolean outcome.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Component.HaDataProvider.Models;

namespace Component.HaDataProvider.Services;

public interface IWearingTimeDataExchangeService
{
	public event EventHandler? WearingTimePushRequested;
	public event EventHandler<bool> WearingTimePushResult;
	
	public Task ShareWearingTimeDataAsync(Dictionary<string, WearingTimeData> wearingTimeData);

	public void RequestWearingTimePush();
}
