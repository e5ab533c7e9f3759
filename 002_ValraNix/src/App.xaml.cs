using System;
using Syncfusion.Licensing;
using ValraNix.Services;
using ValraNix.Views;
using Xamarin.Essentials;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

using Xamarin.Forms;
using ValraNix.Forms.Views;

namespace ValraNix
{
    public partial class App : Application
    {
        #region Identification Appcenter

        #region Varibale global d'SDK
        /// <summary>
        /// One string holds an entry for each platform, so the same constant serves both
        /// AppCenter.Start calls below.
        /// </summary>
        private const string AppCenterSecrets = "ios={APPCENTER_IOS_APP_SECRET};android={APPCENTER_ANDROID_APP_SECRET}";
        #endregion

        #endregion

        #region AvecATTForms
        public App()
        {
            SyncfusionLicenseProvider.RegisterLicense("{SYNCFUSION_LICENSE_KEY}");

            InitializeComponent();

            // Registered before any page is built, so the store is already in place when MainPage
            // or SplashPage is constructed.
            DependencyService.Register<DataStore>();
            // iOS waits for the user's tracking consent in OnStart.
            if (DeviceInfo.Platform != DevicePlatform.iOS)
            {
                AppCenter.Start(AppCenterSecrets,
                       typeof(Analytics), typeof(Crashes)
                );
            }

            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                // Android devices reporting OS version 12 or higher open on SplashPage, and older
                // ones go straight to MainPage; every other platform also gets MainPage.
                if (DependencyService.Get<IDeviceInfo>().GetOsVersion() >= 12)
                {
                    MainPage = new SplashPage();
                }
                else
                {
                    MainPage = new MainPage();
                }
            }
            else
            {
                MainPage = new MainPage();
            }
        }



        /// <summary>
        /// On iOS, AppCenter stays off until the tracking-consent check resolves here; other
        /// platforms pass Granted straight to HandleTracking.
        /// </summary>
        protected override async void OnStart()
        {
            //START AppCenter analystics and crach only accpet gobal tracking on ios


            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                var service = DependencyService.Get<IAppTrackingTransparencyService>();
                var status = await service.CheckStatusAsync();
                // Only a status other than Granted triggers the prompt; an already granted status
                // skips it and starts tracking at once.
                if (status != PermissionStatus.Granted)
                {
                    // The callback receives the user's answer, and any answer other than Granted
                    // leaves AppCenter unstarted on iOS for this launch.
                    await service.RequestAsync(s => HandleTracking(s));
                }
                else
                {
                    HandleTracking(status);
                }
            }
            else // Android
            {
                HandleTracking(PermissionStatus.Granted);
            }

        }
        /// <summary>
        /// Starts Analytics and Crashes only for a Granted status and ignores every other status.
        /// </summary>
        private void HandleTracking(PermissionStatus status)
        {
            //If Authorize then start tracking
            if (status == PermissionStatus.Granted)
            {
                AppCenter.Start(AppCenterSecrets,
                       typeof(Analytics), typeof(Crashes));
            }
        }

        #endregion

    protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
