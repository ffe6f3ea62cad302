/*
 * Implements IRegulatoryDataApi by packing each call's arguments into an object array and handing
 * them to a delegate that Refit's IRequestBuilder builds from the interface method name and an
 * array of parameter types. The delegate receives the HttpClient given to the constructor, and its
 * result is cast to Task<HttpResponseMessage> and awaited. Each of the two PostRegulatoryDataAsync
 * overloads is written twice, once as an explicit interface implementation and once as a public
 * method, with the same body. The empty module initializer carries a DynamicDependency on
 * Generated so that a trimmer keeps all of its members. PreserveAttribute is a marker with two
 * flag fields and no behaviour.
 */
using System.Threading.Tasks;
using System.Net.Http;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System;
using System.Runtime.CompilerServices;
using System.Net.Http.Headers;
using System.Linq;
using System.Text.Json;
using static System.String;
#pragma warning disable
namespace Refit.Implementation {
    using global::Component.DataCollection;
    using global::Component.DataCollection.Contracts;

    using global::Component.DataCollectionRefitInternalGenerated;

    /// <summary>
    /// Container for the nested client class below; it holds no state of its own.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [global::Component.DataCollectionRefitInternalGenerated.Preserve]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [global::System.Reflection.Obfuscation(Exclude=true)]
    internal static class Generated
    
    {

            /// <summary>
            /// Client for IRegulatoryDataApi; it keeps no per-request state, so calls on one
            /// instance share only the client and the builder.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            [global::System.Diagnostics.DebuggerNonUserCode]
            [Component.DataCollectionRefitInternalGenerated.Preserve]
            [global::System.Reflection.Obfuscation(Exclude=true)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            class ComponentDataCollectionContractsIRegulatoryDataApi : global::Component.DataCollection.Contracts.IRegulatoryDataApi 
            {
                /// <summary>
                /// Passed unchanged as the first argument to every request delegate, so requests
                /// run with this client's base address, headers and lifetime.
                /// </summary>
                public System.Net.Http.HttpClient Client { get; }

                /// <summary>
                /// Asked for a delegate on every call; nothing in this class caches the result.
                /// </summary>
                readonly global::Refit.IRequestBuilder requestBuilder;

                /// <summary>
                /// Neither argument is checked for null, so a null builder only fails on the first
                /// call with a NullReferenceException.
                /// </summary>
                public ComponentDataCollectionContractsIRegulatoryDataApi(System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder){
                    Client = client;
                    this.requestBuilder = requestBuilder;
                }

                async global::System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage> global::Component.DataCollection.Contracts.IRegulatoryDataApi.PostRegulatoryDataAsync(System.Uri url, string content)
                {
                    // The element order must match the type array passed to the builder, here Uri
                    // then string.
                    var ______arguments = new object[] { url, content };
                    // The name alone matches both overloads, so the type array picks the
                    // two-parameter one; ______typeParameters1 holds the same types as
                    // ______typeParameters.
                    var ______func = requestBuilder.BuildRestResultFuncForMethod("PostRegulatoryDataAsync", ______typeParameters1);
                    // The delegate returns object; the cast throws InvalidCastException if it is
                    // not a Task<HttpResponseMessage>, and ConfigureAwait(false) resumes without
                    // the captured context.
                    return await (global::System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage>)______func(Client, ______arguments).ConfigureAwait(false);
                }
                /// <summary>
                /// Static and readonly, so one array is shared by all instances and built once per
                /// type.
                /// </summary>
                private static readonly global::System.Type[] ______typeParameters = new global::System.Type[] { typeof(global::System.Uri), typeof(string) };
                public async global::System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage> PostRegulatoryDataAsync(global::System.Uri url, string content)
                {
                    var ______arguments = new object[] { url, content };
                    var ______func = requestBuilder.BuildRestResultFuncForMethod("PostRegulatoryDataAsync", ______typeParameters);
                    return await (global::System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage>)______func(Client, ______arguments).ConfigureAwait(false);
                }

                async global::System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage> global::Component.DataCollection.Contracts.IRegulatoryDataApi.PostRegulatoryDataAsync(System.Uri url, string content, System.Collections.Generic.IDictionary<string, string> headers)
                {
                    // The headers dictionary goes into the array as it is, including when it is
                    // null.
                    var ______arguments = new object[] { url, content, headers };
                    var ______func = requestBuilder.BuildRestResultFuncForMethod("PostRegulatoryDataAsync", ______typeParameters2);
                    return await (global::System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage>)______func(Client, ______arguments).ConfigureAwait(false);
                }
                /// <summary>
                /// Holds the same three types as ______typeParameters2, which the explicit
                /// implementation uses to select the three-parameter overload.
                /// </summary>
                private static readonly global::System.Type[] ______typeParameters0 = new global::System.Type[] { typeof(global::System.Uri), typeof(string), typeof(System.Collections.Generic.IDictionary<string, string>) };
                public async global::System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage> PostRegulatoryDataAsync(global::System.Uri url, string content, System.Collections.Generic.IDictionary<string, string> headers)
                {
                    var ______arguments = new object[] { url, content, headers };
                    var ______func = requestBuilder.BuildRestResultFuncForMethod("PostRegulatoryDataAsync", ______typeParameters0);
                    return await (global::System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage>)______func(Client, ______arguments).ConfigureAwait(false);
                }
                private static readonly global::System.Type[] ______typeParameters1 = new global::System.Type[] { typeof(global::System.Uri), typeof(string) };
                private static readonly global::System.Type[] ______typeParameters2 = new global::System.Type[] { typeof(global::System.Uri), typeof(string), typeof(System.Collections.Generic.IDictionary<string, string>) };

            }

        /// <summary>
        /// The body is empty; running at module load only anchors the DynamicDependency attribute
        /// on this method.
        /// </summary>
        [global::System.Runtime.CompilerServices.ModuleInitializer]
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.All, typeof(global::Refit.Implementation.Generated))]
        public static void Initialize()
        {
        }
    }
}
namespace Component.DataCollectionRefitInternalGenerated
{
    /// <summary>
    /// Marker applied to Generated and to the nested client; the code here never reads its fields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Delegate)]
    internal sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;

        public bool Conditional;
    }
}
