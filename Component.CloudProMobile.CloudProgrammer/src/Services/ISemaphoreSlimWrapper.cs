/*
 * Semaphore contract: Enter reports success as a bool; Release frees it.
 */
namespace Component.CloudProMobile.CloudProgrammer.Services
{
    public interface ISemaphoreSlimWrapper
    {
        bool Enter();
        void Release();
    }
}
