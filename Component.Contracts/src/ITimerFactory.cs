namespace Component.Contracts
{
    /// <summary>
    /// Hands out timers, one shared timer per named scope.
    /// </summary>
    public interface ITimerFactory
    {
        ITimer GetTimer(string scope = null);
    }
}
