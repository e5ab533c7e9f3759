/*
 * Splash screen: the logo embedded in this assembly, centred on a dark blue background, stays for
 * 1500 ms before the main page replaces it.
 */
using System.Threading.Tasks;
using ValraNix.Views;
using Xamarin.Forms;

namespace ValraNix.Forms.Views
{
    /// <summary>
    /// Shows the logo for a short moment, then makes MainPage the app's page.
    /// </summary>
    public class SplashPage : ContentPage
    {
        public SplashPage()
        {
            BackgroundColor = Color.FromHex("#00004A");
            Content = new Image
            {
                Source = ImageSource.FromResource("ValraNix.Forms.Resources.Images.logo-chante-nwel.png", typeof(SplashPage).Assembly),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await Task.Delay(1500);
            // Setting Application.Current.MainPage replaces the whole page stack, so back can't
            // return to the splash.
            Application.Current.MainPage = new MainPage();
        }
    }
}
