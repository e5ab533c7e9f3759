// Stand-in for Syncfusion.Licensing, which NuGet does not serve. It stands for the licence check,
// which holds no valid key here: every key is refused, with a one-line notice.
using System;

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
            Console.Error.WriteLine("syncfusion: licence key refused; the controls run unlicensed");
        }
    }
}
