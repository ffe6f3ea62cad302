/*
 * Runs a FAPI session over an `IFapiMessenger`. It serializes outgoing requests, authenticates to
 * obtain a shared session key, discovers the protocol version, the service count and the
 * contracts, and computes truncated HMACs for payloads. Derived classes supply the transport
 * details: chopping requests, the timeouts and the handling of received responses.
 * `SendFapiRequestAsync` parks each request on `_responseTcs`, which a timeout or a device
 * disconnect can fault. Authentication must come before HMAC calculation, or every HMAC is
 * zero-filled. `DiscoverProtocolVersionAndServiceCount` must run before `DiscoverContracts`,
 * because that method reads `_serviceCount`.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using FapiProtocol.Core.Contracts;
using FapiProtocol.Core.Exceptions;
using FapiProtocol.Core.Internals.Accessory;
using FapiProtocol.Core.Internals.Functions;
using FapiProtocol.Core.Internals.Optimization;
using FapiProtocol.Core.Models;
using DORVINIX.SAT.Fitting.DeviceAccess.FapiFramework.Contracts;
using RENBEVIA.Foundation.Logger;

namespace FapiProtocol.Core.Internals;

internal abstract class FapiCommunicationBase : IFapiCommunication
{
	/// <summary>
	/// These two semaphores are static, so sends and authentications are serialized across every
	/// instance in the process. The two instance semaphores below gate only this connection.
	/// </summary>
	private static readonly SemaphoreSlim SendSemaphoreSlim = new(1, 1);
	private static readonly SemaphoreSlim AuthenticationSemaphoreSlim = new(1, 1);
	private readonly SemaphoreSlim _fapiSemaphoreSlim = new(1, 1);
	private readonly SemaphoreSlim _sessionStartSemaphoreSlim = new(1, 1);
	private readonly IFapiAccessoryArgsFactory _fapiAccessoryArgsFactory;
	protected readonly IFapiMessenger _fapiMessenger;
	private readonly IFapiSettingViewerFactory _fapiSettingViewerFactory;
	private readonly IAppCenterTracker _appCenterTracker;
	/// <summary>
	/// Survives a disconnect, because `OnDeviceDisconnected` clears only `DiscoveredFapiContracts`.
	/// Once it is filled, both discovery methods skip the device round trip.
	/// </summary>
	protected IEnumerable<IFapiContract> _cachedDiscoveredFapiContracts;
	protected uint _protocolVersion;
	/// <summary>
	/// Holds only one pending response per instance, and each `SendFapiRequestAsync` call replaces
	/// it.
	/// </summary>
	protected TaskCompletionSource<byte[]> _responseTcs;
	/// <summary>
	/// Stays 0 until protocol discovery runs. `DiscoverContracts` then computes `(byte)(0 - 1)`,
	/// which wraps to 255.
	/// </summary>
	private byte _serviceCount;
	protected byte _randomIdentifier;
	protected byte[] _sharedSessionKey;
	protected abstract int MaxFapiPayloadFragmentation { get; }
	internal abstract int MaximumPackageLength { get; }
	protected internal abstract int SendTimeoutInMs { get; set; }
	public abstract Task<bool> CloseConnectionAsync(CancellationToken cancellationToken);
	public abstract Task<int> GetTransactionCounterAsync(CancellationToken cancellationToken);
	public abstract Task<bool> OpenConnectionAsync(CancellationToken cancellationToken);
	public abstract Task<bool> OpenSessionAsync(CancellationToken cancellationToken);
	public abstract event EventHandler<TransactionCounterChangedArgs> TransactionCounterChanged;
	public abstract Task<byte[]> SendRequestAsync(byte[] data, int responseLength, CancellationToken cancellationToken);
	protected abstract void OnFapiResponseReceived(object sender, byte[] fapiResponseData);
	protected abstract Task<bool> ChopAndSendFapiRequestsAsync(FapiRequest fapiRequest, CancellationToken cancellationToken);

	protected FapiCommunicationBase(
		IFapiAccessoryArgsFactory fapiAccessoryArgsFactory,
		IFapiMessenger fapiMessenger,
		IFapiSettingViewerFactory fapiSettingViewerFactory,
		IAppCenterTracker appCenterTracker = null)
	{
		_fapiAccessoryArgsFactory = fapiAccessoryArgsFactory;
		_fapiMessenger = fapiMessenger;
		_fapiSettingViewerFactory = fapiSettingViewerFactory;
		_appCenterTracker = appCenterTracker;

		// `Random.Next` has an exclusive upper bound, so the value is 0 to 254. It only tags log
		// lines so concurrent instances can be told apart.
		_randomIdentifier = (byte)new Random().Next(0, 255);

		// The handler clears the discovered contracts and faults any pending response wait.
		_fapiMessenger.DeviceDisconnected += OnDeviceDisconnected;

		Log.Message("Created FapiCommunication with RandomIdentifier: " + _randomIdentifier,
			_fapiMessenger.ToString());
	}

	protected virtual int HmacLength => 4;

	/// <summary>
	/// Usable bytes per frame after reserving room for the HMAC. For example, a package length of
	/// 20 with a fragmentation of 5 gives 20 * 5 - 4 = 96 bytes.
	/// </summary>
	internal int MaxFrameLength => (MaximumPackageLength * MaxFapiPayloadFragmentation) - HmacLength;

	public FapiServiceInitializationArgs ServiceArgs { get; set; }

	public bool ConnectionActive => GetConnectionActiveState();

	public IEnumerable<IFapiContract> DiscoveredFapiContracts { get; protected set; }

	public async Task<bool> SendRequestAsync(FapiRequest fapiRequest, CancellationToken cancellationToken)
	{
		if (fapiRequest == null)
		{
			throw new ArgumentNullException(nameof(fapiRequest));
		}

		// The wait spans all instances. If cancellation fires while waiting, the call throws
		// before the try, so nothing is released.
		await SendSemaphoreSlim.WaitAsync(cancellationToken);
		try
		{
			return await ChopAndSendFapiRequestsAsync(fapiRequest, cancellationToken);
		}
		finally
		{
			SendSemaphoreSlim.Release();
		}
	}

	public async Task<bool> AuthenticateAsync(CancellationToken cancellationToken)
	{
		// This fast path returns without taking the authentication semaphore once a non-empty key
		// exists.
		if (_sharedSessionKey != null && _sharedSessionKey.Any())
		{
			Log.Message($"[{_randomIdentifier}] No need to authenticate as share session key already available: {_sharedSessionKey}.", _fapiMessenger.ToString());
			return true;
		}

		await WaitAuthenticationSemaphore(cancellationToken);
		try
		{
			// Fresh service args are created on each authentication, and `CalculateHmac` later
			// uses their `HmacCalculation`.
			InitFapiServiceParameters();
			byte[] byteRequest = null;
			var authenticateRequest = ProtocolFunction.Authentication(
				ServiceArgs.CertificateProvider,
				ServiceArgs.CommHiAnalyzerProvider,
				ServiceArgs.EcdsaCalculation,
				ServiceArgs.DiffieHellmanCalculation);
			// Serializes the request on the thread pool, then sends it, then reads the response.
			// The second continuation blocks on `.Result.Result` to unwrap the nested send task.
			// Failures raised there arrive as `AggregateException` and fall to the general catch.
			var result = await Task.Run(() => { byteRequest = authenticateRequest.ToBytes().ToArray(); }, cancellationToken)
				.ContinueWith(async setupTask => await SendRequestAsync(byteRequest, authenticateRequest.ResponseLength, cancellationToken),
					TaskContinuationOptions.ExecuteSynchronously)
				.ContinueWith(executionTask =>
				{
					var receivedBytes = executionTask.Result.Result;
					if (receivedBytes == null)
					{
						Log.Message($"[{_randomIdentifier}] Authentication response is null.", _fapiMessenger.ToString());
						return false;
					}

					// Storing the key makes `IsAuthenticated` true and switches `CalculateHmac`
					// from zero-filled to real HMACs.
					_sharedSessionKey = authenticateRequest.GetSharedSessionKey(receivedBytes);
					Log.Message($"[{_randomIdentifier}] Share session key is available.", _fapiMessenger.ToString());
					return true;
				}, TaskContinuationOptions.ExecuteSynchronously);
			Log.Message($"[{_randomIdentifier}] Authentication result: {result}.", _fapiMessenger.ToString());
			return result;
		}
		catch (FapiAuthenticationException exception)
		{
			Log.Exception(exception, localizerKeys: null, LogChannels.DefaultDestinations, _fapiMessenger?.ToString() + $" [{_randomIdentifier}]");
			return false;
		}
		catch (FapiAuthenticationResponseInvalidException exception)
		{
			Log.Exception(exception, localizerKeys: null, LogChannels.DefaultDestinations, _fapiMessenger?.ToString() + $" [{_randomIdentifier}]");
			return false;
		}
		catch (Exception exception)
		{
			Log.Exception(exception, localizerKeys: null, LogChannels.DefaultDestinations, _fapiMessenger?.ToString() + $" [{_randomIdentifier}]");
			return false;
		}
		finally
		{
			// Runs on every path, including the early returns inside the catch blocks, so a failed
			// attempt never blocks later callers.
			ReleaseAuthenticationSemaphore();
		}
	}

	/// <summary>
	/// Produces a new array with the HMAC after the payload. For example, a 10-byte payload plus a
	/// 4-byte HMAC gives 14 bytes.
	/// </summary>
	protected byte[] AppendHmacToFapiPayload(byte[] data, byte[] hmac)
	{
		var dataList = data.Concat(hmac).ToArray();

		return dataList;
	}

	protected byte[] CalculateHmac(byte[] fapiPayload)
	{
		var hmacArray = new byte[HmacLength];
		// Before authentication there is no key, so the result is `HmacLength` zero bytes.
		if (_sharedSessionKey == null)
		{
			return hmacArray;
		}

		// The calculated HMAC must be at least `HmacLength` long. With a 32-byte result and
		// `HmacLength` 4, bytes 28 to 31 are copied.
		var calculatedHmac = ServiceArgs.HmacCalculation.Calculate(_sharedSessionKey, fapiPayload);

		// The last HmacLength bytes of the hmac are used.
		Array.Copy(calculatedHmac, calculatedHmac.Length - HmacLength, hmacArray, 0, HmacLength);
		return hmacArray;
	}

	protected async Task<bool> DiscoverContracts(CancellationToken cancellationToken)
	{
		if (_cachedDiscoveredFapiContracts != null && _cachedDiscoveredFapiContracts.Any())
		{
			Log.Message($"[{_randomIdentifier}] No need to discover contracts as cached discovered fapi contracts as available: {_cachedDiscoveredFapiContracts.Count()}", _fapiMessenger.ToString());
			DiscoveredFapiContracts = _cachedDiscoveredFapiContracts;
			return true;
		}

		// Asks for the service index range 0 to count - 1. For example, a count of 55 requests
		// services 0 to 54.
		var discoverServicesRequest = ProtocolFunction.ServiceDiscovers(0, (byte)(_serviceCount - 1));
		var discoverServicesRequestResponse = await SendRequestAsync(discoverServicesRequest.ToBytes(), discoverServicesRequest.ResponseLength, cancellationToken);
		if (discoverServicesRequestResponse == null)
		{
			Log.Message($"[{_randomIdentifier}] Discovered Service response is null.", _fapiMessenger.ToString());
			return false;
		}

		// The result is cached, so later calls, including those after a disconnect, return without
		// a device round trip.
		_cachedDiscoveredFapiContracts = discoverServicesRequest.GetContractVersions(discoverServicesRequestResponse);
		DiscoveredFapiContracts = _cachedDiscoveredFapiContracts;

		var contract = DiscoveredFapiContracts.ToList();

		Log.Message($"[{_randomIdentifier}] Discovered contracts: {contract.Count}.", _fapiMessenger.ToString());
		// Publishes the services to the static repository with an empty name. `Select` is
		// deferred, so the DTOs are rebuilt each time the sequence is enumerated.
		FapiRepository.AvailableFapiServices = contract.Select(x => new FapiServiceDto("", x.Id, x.Version));
		return true;
	}

	protected async Task<bool> DiscoverProtocolVersionAndServiceCount(CancellationToken cancellationToken)
	{
		if (_cachedDiscoveredFapiContracts != null && _cachedDiscoveredFapiContracts.Any())
		{
			Log.Message($"[{_randomIdentifier}] Do not discover Protocol Version and services as cached is available.", _fapiMessenger.ToString());
			DiscoveredFapiContracts = _cachedDiscoveredFapiContracts;
			return true;
		}

		var protocolVersionRequest = ProtocolFunction.ProtocolVersion();
		var serviceCountRequest = ProtocolFunction.ServiceCountRequest();
		// Both queries go out in one send, and the expected response length is the sum of the two.
		// The response is taken as the two answers back to back.
		var protocolVersionAndServiceCountResponse = await SendRequestAsync(
			protocolVersionRequest.ToBytes().Concat(serviceCountRequest.ToBytes()).ToArray(),
			protocolVersionRequest.ResponseLength + serviceCountRequest.ResponseLength,
			cancellationToken);

		if (protocolVersionAndServiceCountResponse == null)
		{
			Log.Message($"[{_randomIdentifier}] Discover Protocol Version Response is null.", _fapiMessenger.ToString());
			return false;
		}

		// Splits the combined response: bytes 0 to 3 hold the protocol version answer and bytes 4
		// to 7 hold the service count answer.
		var protocolVersionSetResponse = protocolVersionAndServiceCountResponse.Take(4).ToArray();
		var serviceCountResponse = protocolVersionAndServiceCountResponse.Skip(4).Take(4).ToArray();

		_protocolVersion = protocolVersionRequest.ResolveProtocolVersion(protocolVersionSetResponse);
		_serviceCount = serviceCountRequest.ResolveServiceCount(serviceCountResponse);
		Log.Message($"[{_randomIdentifier}] Protocol Version is {_protocolVersion} and service count is {_serviceCount}", _fapiMessenger.ToString());

		// Values outside protocol 4 or a count of 50 to 60 are only reported to tracking. The
		// method still accepts them and returns true.
		if (_protocolVersion != 4u || _serviceCount < 50 || _serviceCount > 60)
		{
			_appCenterTracker?.TrackEvents($"[FAPI] unexpected Protocol version or service count detected.", new Dictionary<string, string>
			{
				{ "Service Count", _serviceCount.ToString() },
				{ "Protocol Version", _protocolVersion.ToString() },
				{ "Received FAPI Response", BitConverter.ToString(protocolVersionAndServiceCountResponse) }
			});
		}

		return true;
	}

	/// <summary>
	/// Checks are made in order: messenger connected, authenticated, services discovered. The first
	/// failing check logs a warning and returns false. `ConnectionActive` re-evaluates this on
	/// every read.
	/// </summary>
	protected virtual bool GetConnectionActiveState()
	{
		if (!_fapiMessenger.IsConnected)
		{
			Log.Warning($"[{_randomIdentifier}] FAPI Session is not considered as active anymore, as messenger is not connected.");
			return false;
		}

		if (!IsAuthenticated())
		{
			Log.Warning($"[{_randomIdentifier}] FAPI Session is not considered as active anymore, as session is not authenticated.");
			return false;
		}

		if (!FapiServicesDiscovered())
		{
			Log.Warning($"[{_randomIdentifier}] FAPI Session is not considered as active anymore, as no FAPI Services are discovered.");
			return false;
		}

		return true;
	}

	protected void InitFapiServiceParameters()
	{
		ServiceArgs = _fapiAccessoryArgsFactory.CreateFapiAccessoryInitializationArgs();
	}

	protected bool IsAuthenticated()
	{
		return _sharedSessionKey != null && _sharedSessionKey.Any();
	}

	protected void ReleaseAuthenticationSemaphore([CallerMemberName] string memberName = default)
	{
		Log.Message($"[{_randomIdentifier}] {memberName} releases Authentication Semaphore.", _fapiMessenger.ToString());
		AuthenticationSemaphoreSlim.Release();
	}

	/// <summary>
	/// Unlike the other release helpers, this one writes no log line, and `memberName` is unused.
	/// </summary>
	protected void ReleaseFapiSemaphore([CallerMemberName] string memberName = default)
	{
		_fapiSemaphoreSlim.Release();
	}

	protected void ReleaseSessionStartSemaphore([CallerMemberName] string memberName = default)
	{
		Log.Message($"[{_randomIdentifier}] {memberName} releases SessionStart Semaphore.", _fapiMessenger.ToString());
		_sessionStartSemaphoreSlim.Release();
	}

	/// <summary>
	/// Whatever `Create` returns is discarded. A failed send or a non-zero error code closes the
	/// connection with no cancellation and yields false.
	/// </summary>
	protected async Task<bool> CloseSessionOnFailure(FapiRequest fapiRequest, bool sendingSucceeded)
	{
		_fapiSettingViewerFactory.Create(fapiRequest);
		var errorCode = fapiRequest.GetErrorCode();
		if (!sendingSucceeded || errorCode != 0)
		{
			Log.Error($"[{_randomIdentifier}] Sending FAPI Request failed.", _fapiMessenger.ToString());
			await CloseConnectionAsync(CancellationToken.None);
			return false;
		}

		return true;
	}

	/// <summary>
	/// The caller's token is checked only once, here. The messenger and the response wait are
	/// bounded by a separate `SendTimeoutInMs` timeout instead.
	/// </summary>
	protected async Task<byte[]> SendFapiRequestAsync(byte[] data, int responseLength, CancellationToken cancellationToken)
	{
		cancellationToken.ThrowIfCancellationRequested();
		using (var cancelToken = new CancellationTokenSource(SendTimeoutInMs))
		{
			// When the timeout fires, this callback faults the pending response with
			// `NoFapiResponseReceivedException`, so the await below throws rather than hanging.
			var registration = cancelToken.Token.Register(() =>
			{
				Log.Error(
					$"[{_randomIdentifier}] Didn't receive FAPI response in time. Exceeded timeout of {SendTimeoutInMs} ms. Request was {BitConverter.ToString(data)}.",
					_fapiMessenger.ToString());
				_responseTcs.TrySetException(new NoFapiResponseReceivedException(
					$"Exceeded timeout of {SendTimeoutInMs} ms. Request was {BitConverter.ToString(data)}."));
			});

			// The completion source is created before sending, so a response that arrives during
			// the send finds it in place.
			_responseTcs = new TaskCompletionSource<byte[]>();

			var isRequestSent = await _fapiMessenger.SendRequestAsync(data, responseLength, cancelToken.Token);
			if (!isRequestSent)
			{
				Log.Message($"[{_randomIdentifier}] Sending FAPI request failed.", _fapiMessenger.ToString());
				registration.Dispose();
				return null;
			}

			// Completes when a response arrives. It throws when the timeout fires or when a device
			// disconnect faults the source.
			await _responseTcs.Task;
			registration.Dispose();
		}
		// The task has already completed by this point, so `Result` does not block.
		return _responseTcs.Task.Result;
	}

	protected Task<bool> StartFapiResponses(CancellationToken cancellationToken)
	{
		return _fapiMessenger.StartUpdatesAsync(OnFapiResponseReceived, cancellationToken);
	}

	protected Task<bool> StopFapiResponses(CancellationToken cancellationToken)
	{
		return _fapiMessenger.StopUpdatesAsync(OnFapiResponseReceived, cancellationToken);
	}

	protected async Task WaitAuthenticationSemaphore(CancellationToken cancellationToken, [CallerMemberName] string memberName = default)
	{
		if (AuthenticationSemaphoreSlim.CurrentCount == 0)
		{
			Log.Message($"[{_randomIdentifier}] {memberName} is not allowed to enter Authentication Semaphore right now.", _fapiMessenger.ToString());
		}

		await AuthenticationSemaphoreSlim.WaitAsync(cancellationToken);
		Log.Message($"[{_randomIdentifier}] {memberName} entered Authentication Semaphore.", _fapiMessenger.ToString());
	}

	protected async Task WaitFapiSemaphore(CancellationToken cancellationToken, [CallerMemberName] string memberName = default)
	{
		if (_fapiSemaphoreSlim.CurrentCount == 0)
		{
			Log.Message($"[{_randomIdentifier}] {memberName} is not allowed to enter FAPI Semaphore right now.", _fapiMessenger.ToString());
		}

		await _fapiSemaphoreSlim.WaitAsync(cancellationToken);
	}

	protected async Task WaitSessionStartSemaphore(CancellationToken cancellationToken, [CallerMemberName] string memberName = default)
	{
		if (_sessionStartSemaphoreSlim.CurrentCount == 0)
		{
			Log.Message($"[{_randomIdentifier}] {memberName} is not allowed to enter SessionStart Semaphore right now.", _fapiMessenger.ToString());
		}

		await _sessionStartSemaphoreSlim.WaitAsync(cancellationToken);
		Log.Message($"[{_randomIdentifier}] {memberName} entered SessionStart Semaphore.", _fapiMessenger.ToString());
	}

	/// <summary>
	/// Slices the response in order across the frame's answer buffers. For example, buffers of 2
	/// and 3 bytes receive bytes 0 to 1 and bytes 2 to 4. `Buffer.BlockCopy` throws if
	/// `responseData` is shorter than the buffers' total.
	/// </summary>
	private void AssignResponseToFapiRequestDataInstance(IEnumerable<FapiRequestData> frame, byte[] responseData)
	{
		var processed = 0;
		foreach (var instance in frame)
		{
			Buffer.BlockCopy(responseData, processed, instance.AnswerStream, 0, instance.AnswerStream.Length);
			processed += instance.AnswerStream.Length;
		}
	}

	private bool FapiServicesDiscovered()
	{
		return DiscoveredFapiContracts != null && DiscoveredFapiContracts.Any();
	}

	/// <summary>
	/// Clearing the discovered contracts makes `ConnectionActive` report false, while the cached
	/// contracts are kept for rediscovery. A request still waiting fails with
	/// `DisconnectedWhileAwaitingFapiResponseException`.
	/// </summary>
	protected virtual void OnDeviceDisconnected(object sender, bool e)
	{
		Log.Message($"[{_randomIdentifier}] Disconnected. Cleaning Fapi Contracts..", _fapiMessenger.ToString());
		DiscoveredFapiContracts = null;
		_responseTcs?.TrySetException(new DisconnectedWhileAwaitingFapiResponseException());
	}

	/// <summary>
	/// Pulls frames of at most `MaxFrameLength` bytes until `GetNextFrame` returns none. Each frame
	/// is sent as one request, and its answers are distributed back into the request data
	/// instances.
	/// </summary>
	protected async Task<bool> SendFapiFrames(FapiFraming fapiFraming, CancellationToken cancellationToken)
	{
		var frameSize = MaxFrameLength;
		var nextFrame = fapiFraming.GetNextFrame(frameSize).ToList();

		while (nextFrame.Any())
		{
			cancellationToken.ThrowIfCancellationRequested();
			var request = fapiFraming.CreateRequestBuffer(nextFrame);
			// Only the answer buffer's length is used, as the expected response length for this
			// frame.
			var answerLength = fapiFraming.CreateAnswerBuffer(nextFrame);

			// This calls the abstract byte-array overload directly, not the semaphore-guarded
			// overload. The first failed frame stops the loop and reports false.
			var response = await SendRequestAsync(request, answerLength.Length, cancellationToken);
			if (response == null)
			{
				Log.Error($"[{_randomIdentifier}] Sending FAPI frame failed.", _fapiMessenger.ToString());
				return false;
			}

			AssignResponseToFapiRequestDataInstance(nextFrame, response);
			nextFrame = fapiFraming.GetNextFrame(frameSize).ToList();
		}

		return true;
	}
}
