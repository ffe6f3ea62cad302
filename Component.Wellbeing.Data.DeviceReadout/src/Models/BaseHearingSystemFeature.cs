/*
 * Serves as the base for features whose status is refreshed asynchronously and announced through
 * StatusChanged. Setting Status from a subclass raises the event to current subscribers even when
 * the value is unchanged. Each new subscriber is also called once, immediately, with the current
 * status.
 */
using System;
using System.Threading.Tasks;
using Component.Contracts.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Models;

public abstract class BaseHearingSystemFeature : IHearingSystemFeature
{
    private EventHandler<FeatureStatusChangedEventArgs> _statusChangedHandler;
    private FeatureStatus _status;

    public FeatureStatus Status
    {
        get => _status;
        protected set
        {
            _status = value;
            OnStatusChanged(new FeatureStatusChangedEventArgs(_status));
        }
    }

    public abstract Task Refresh();

    public event EventHandler<FeatureStatusChangedEventArgs> StatusChanged
    {
        add
        {
            _statusChangedHandler += value;
            value?.Invoke(this, new FeatureStatusChangedEventArgs(Status));
        }
        remove => _statusChangedHandler -= value;
    }

    protected void OnStatusChanged(FeatureStatusChangedEventArgs args)
    {
        _statusChangedHandler?.Invoke(this, args);
    }
}
