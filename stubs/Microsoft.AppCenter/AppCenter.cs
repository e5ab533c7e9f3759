// Stand-in for Microsoft App Center (AppCenter, Analytics, Crashes), which NuGet does not serve:
// Start takes the services and reports on standard error; nothing goes over the network.
using System;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
            Console.Error.WriteLine("appcenter: started " + string.Join(", ", services.Select(s => s.Name)));
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
    }
}
