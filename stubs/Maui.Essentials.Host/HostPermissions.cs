// Stand-in for the platform side of MAUI Essentials, which throws on plain net10.0 (the host supplies it).
using System.Collections.Concurrent;
using Component.Permission.Abstractions;

namespace Maui.Essentials.Host
{
    /// <summary>
    /// Permission states the host sets, and the user's answer when asked. Nothing is granted unless
    /// set; a request must come from the main thread, as on the device.
    /// </summary>
    public class HostPermissions : IPermissions
    {
        private readonly HostMainThread _mainThread;
        private readonly ConcurrentDictionary<Type, PermissionStatus> _statuses = new();
        private readonly ConcurrentDictionary<Type, PermissionStatus> _answers = new();

        public HostPermissions(HostMainThread mainThread)
        {
            _mainThread = mainThread;
        }

        /// <summary>
        /// Sets the current state of the permission.
        /// </summary>
        public void SetStatus<TPermission>(PermissionStatus status)
        {
            _statuses[typeof(TPermission)] = status;
        }

        /// <summary>
        /// Sets what the user answers when asked for the permission; Denied when not set.
        /// </summary>
        public void SetUserAnswer<TPermission>(PermissionStatus answer)
        {
            _answers[typeof(TPermission)] = answer;
        }

        public Task<PermissionStatus> CheckStatusAsync<TPermission>()
            where TPermission : Permissions.BasePlatformPermission, new()
        {
            return Task.FromResult(_statuses.GetValueOrDefault(typeof(TPermission), PermissionStatus.Unknown));
        }

        public Task<PermissionStatus> RequestAsync<TPermission>()
            where TPermission : Permissions.BasePlatformPermission, new()
        {
            if (!_mainThread.IsMainThread)
            {
                throw new PermissionException("Permission request must be invoked on main thread.");
            }

            if (_statuses.GetValueOrDefault(typeof(TPermission)) != PermissionStatus.Granted)
            {
                _statuses[typeof(TPermission)] = _answers.GetValueOrDefault(typeof(TPermission), PermissionStatus.Denied);
            }

            return Task.FromResult(_statuses[typeof(TPermission)]);
        }
    }
}
