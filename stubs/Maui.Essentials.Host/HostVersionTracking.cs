// Stand-in for the platform side of MAUI Essentials, which throws on plain net10.0 (the host supplies it).
namespace Maui.Essentials.Host
{
    /// <summary>
    /// Tracks the app versions and builds launched in this process, the current one from the app info.
    /// </summary>
    public class HostVersionTracking : IVersionTracking
    {
        private readonly IAppInfo _appInfo;
        private readonly List<string> _versions = new();
        private readonly List<string> _builds = new();

        public HostVersionTracking(IAppInfo appInfo)
        {
            _appInfo = appInfo;
        }

        public bool IsFirstLaunchEver { get; private set; }

        public bool IsFirstLaunchForCurrentVersion { get; private set; }

        public bool IsFirstLaunchForCurrentBuild { get; private set; }

        public string CurrentVersion => _appInfo.VersionString;

        public string CurrentBuild => _appInfo.BuildString;

        public string PreviousVersion => Previous(_versions, CurrentVersion);

        public string PreviousBuild => Previous(_builds, CurrentBuild);

        public string FirstInstalledVersion => _versions.FirstOrDefault();

        public string FirstInstalledBuild => _builds.FirstOrDefault();

        public IReadOnlyList<string> VersionHistory => _versions.ToList();

        public IReadOnlyList<string> BuildHistory => _builds.ToList();

        /// <summary>
        /// Records this launch of the current version and build.
        /// </summary>
        public void Track()
        {
            IsFirstLaunchEver = _versions.Count == 0;
            IsFirstLaunchForCurrentVersion = !_versions.Contains(CurrentVersion);
            IsFirstLaunchForCurrentBuild = !_builds.Contains(CurrentBuild);
            if (IsFirstLaunchForCurrentVersion)
            {
                _versions.Add(CurrentVersion);
            }

            if (IsFirstLaunchForCurrentBuild)
            {
                _builds.Add(CurrentBuild);
            }
        }

        public bool IsFirstLaunchForVersion(string version)
        {
            return CurrentVersion == version && IsFirstLaunchForCurrentVersion;
        }

        public bool IsFirstLaunchForBuild(string build)
        {
            return CurrentBuild == build && IsFirstLaunchForCurrentBuild;
        }

        private static string Previous(List<string> history, string current)
        {
            var index = history.IndexOf(current);
            return index > 0 ? history[index - 1] : null;
        }
    }
}
