/*
 * Exposes the operating system version of the device as a single integer.
 */
namespace ValraNix.Services
{
    public interface IDeviceInfo
    {
        int GetOsVersion();
    }
}
