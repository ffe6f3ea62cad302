/*
 * Holds the route paths under which Startup registers the scan and reconnect pages.
 */
namespace Component.HearingAidConnection;

public static class PageKeys
{
  public static readonly string ScanPage = "/hearingAidConnection/scan";

  public static readonly string ReconnectPage = "/hearingAidConnection/reconnect";
}
