using Android.OS;
using ValraNix.Services;

[assembly: Xamarin.Forms.Dependency(typeof(ValraNix.Droid.DeviceInfo))]
namespace ValraNix.Droid
{
    public class DeviceInfo : IDeviceInfo
    {
        /// <summary>
        /// The Android major version, e.g. 12 for "12.1".
        /// </summary>
        public int GetOsVersion()
        {
            return int.Parse(Build.VERSION.Release.Split('.')[0]);
        }
    }
}
