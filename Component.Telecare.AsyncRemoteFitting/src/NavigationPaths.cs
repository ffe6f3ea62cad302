/*
 * Defines the route strings for this component's four screens; they all share the
 * /telecare.asyncremotefitting/ prefix and differ only in the final segment.
 */
using System.Diagnostics.CodeAnalysis;

namespace Component.Telecare.AsyncRemoteFitting;

[ExcludeFromCodeCoverage]
public static class NavigationPaths
{
    public static readonly string NewUpdateAvailablePage = "/telecare.asyncremotefitting/update";
    public static readonly string UpdatePopUpPage = "/telecare.asyncremotefitting/updatePop";
    public static readonly string AsyncRemoteTuningPage = "/telecare.asyncremotefitting/remotetuning";
    public static readonly string ErrorPage = "/telecare.asyncremotefitting/error";
}
