/*
 * Checks the tracking permission status and requests it, reporting the result through a callback.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

public interface IAppTrackingTransparencyService
{
    Task<PermissionStatus> CheckStatusAsync();
    Task RequestAsync(Action<PermissionStatus> completionAction);
}
