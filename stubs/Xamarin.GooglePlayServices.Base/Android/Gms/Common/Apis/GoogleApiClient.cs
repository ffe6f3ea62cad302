// Stand-in for Google Play Services Base (Xamarin.GooglePlayServices.Base, with its Basement), which exists only in Android builds.
using Android.Content;

namespace Android.Gms.Common.Apis
{
    /// <summary>
    /// A connection to Play Services for the APIs it was built with.
    /// </summary>
    public class GoogleApiClient : Java.Lang.Object
    {
        private readonly IReadOnlyList<Api> _apis;

        private GoogleApiClient(Context context, IReadOnlyList<Api> apis)
        {
            Context = context;
            _apis = apis;
        }

        /// <summary>
        /// The context the client was built with.
        /// </summary>
        public Context Context { get; }

        /// <summary>
        /// Whether the client is connected.
        /// </summary>
        public bool IsConnected { get; private set; }

        /// <summary>
        /// Whether the client was built with the API.
        /// </summary>
        public bool HasApi(Api api) => _apis.Contains(api);

        /// <summary>
        /// Connects the client to Play Services.
        /// </summary>
        public void Connect()
        {
            IsConnected = true;
        }

        /// <summary>
        /// Ends the connection.
        /// </summary>
        public void Disconnect()
        {
            IsConnected = false;
        }

        /// <summary>
        /// Builds a client for the APIs added to it.
        /// </summary>
        public class Builder : Java.Lang.Object
        {
            private readonly Context _context;
            private readonly List<Api> _apis = new();

            /// <summary>
            /// Starts a client for the context.
            /// </summary>
            public Builder(Context context)
            {
                _context = context;
            }

            /// <summary>
            /// Adds an API the client is for.
            /// </summary>
            public Builder AddApi(Api api)
            {
                _apis.Add(api);
                return this;
            }

            /// <summary>
            /// The client, not yet connected.
            /// </summary>
            public GoogleApiClient Build() => new(_context, _apis.ToList());
        }
    }
}
