/*
 * Validates the messenger and arguments and builds one of two concrete communication clients,
 * handing both the factories and optional tracker it was given.
 */
using System;
using FapiProtocol.Core.Contracts;
using FapiProtocol.Core.Internals.Accessory;
using RENBEVIA.Foundation.Logger;

namespace FapiProtocol.Core.Internals;

internal class FapiCommunicationFactory : IFapiCommunicationFactory
{
	private readonly IFapiAccessoryArgsFactory _fapiAccessoryArgsFactory;
	private readonly IFapiSettingViewerFactory _fapiSettingViewerFactory;
	private readonly IAppCenterTracker _appCenterTracker;

	public FapiCommunicationFactory(
		IFapiAccessoryArgsFactory fapiAccessoryArgsFactory,
		IFapiSettingViewerFactory fapiSettingViewerFactory,
		IAppCenterTracker appCenterTracker = null)
	{
		_fapiAccessoryArgsFactory = fapiAccessoryArgsFactory;
		_fapiSettingViewerFactory = fapiSettingViewerFactory;
		_appCenterTracker = appCenterTracker;
	}

	/// <summary>
	/// Requires a non-null messenger and a random id of exactly 4 bytes; anything else throws
	/// before a client is built.
	/// </summary>
	public IFapiCommunication CreateGattClient(IFapiMessenger fapiMessenger, byte[] randomId)
	{
		if (fapiMessenger == null)
		{
			throw new ArgumentNullException(nameof(fapiMessenger));
		}

		if (randomId == null)
		{
			throw new ArgumentNullException(nameof(randomId));
		}

		if (randomId.Length != 4)
		{
			throw new ArgumentOutOfRangeException(nameof(randomId), "Passed RandomID is invalid. It must be of length 4.");
		}

		return new GattFapiMultiClient(_fapiAccessoryArgsFactory, _fapiSettingViewerFactory, fapiMessenger, randomId, _appCenterTracker);
	}

	/// <summary>
	/// Needs only a non-null messenger and takes no random id.
	/// </summary>
	public IFapiCommunication CreatePipClient(IFapiMessenger fapiMessenger)
	{
		if (fapiMessenger == null)
		{
			throw new ArgumentNullException(nameof(fapiMessenger));
		}

		return new FapiCommunicationPip(_fapiAccessoryArgsFactory, fapiMessenger, _fapiSettingViewerFactory, _appCenterTracker);
	}
}
