using System.Diagnostics.CodeAnalysis;

namespace Component.CloudProMobile.CloudProgrammer.Services;

/// <summary>
///     A <see cref="SemaphoreSlim" /> wrapper that allows for mocking and encapsulates the incrementing and decrementing logic so
///     it can't be invoked separately.
/// </summary>
public class SemaphoreSlimWrapper : ISemaphoreSlimWrapper
{
    /// <summary>
    /// Initial and maximum count of 1 allow a single holder at a time. Enter gives up after one
    /// second and returns false. Call Release only after Enter returned true, because releasing
    /// past the maximum throws SemaphoreFullException.
    /// </summary>
    private readonly SemaphoreSlim _semaphoreSlim;
    private bool _disposed;

    /// <summary>
    ///     Instantiates a new instance.
    /// </summary>
    public SemaphoreSlimWrapper() => _semaphoreSlim = new SemaphoreSlim(1, 1);

    /// <inheritdoc />
    public bool Enter() => _semaphoreSlim.Wait(TimeSpan.FromMilliseconds(1000));

    /// <inheritdoc />
    public void Release() => _semaphoreSlim.Release();

    /// <summary>
    ///     Disposes of the underlying <see cref="SemaphoreSlim"/>.
    /// </summary>
    [ExcludeFromCodeCoverage(Justification = "Standard dispose.")]
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    ///     Disposes of the underlying <see cref="SemaphoreSlim"/>.
    /// </summary>
    /// <param name="disposing">Indicates that the wrapper is being disposed.</param>
    [ExcludeFromCodeCoverage(Justification = "Standard dispose.")]
    protected virtual void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            _semaphoreSlim?.Dispose();

            _disposed = true;
        }
    }
}
