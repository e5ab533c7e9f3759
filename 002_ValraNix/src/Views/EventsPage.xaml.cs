/*
 * Page that binds an events view model, reloads its events each time the page appears, and opens a
 * tapped event's URL in the system browser.
 */
using System;
using System.ComponentModel;
using ValraNix.ViewModels;
using Syncfusion.XForms.EffectsView;
using Xamarin.Essentials;

namespace ValraNix.Views
{
    [DesignTimeVisible(false)]
    public partial class EventsPage : BaseNightModeContentPage
    {
        private readonly EventsViewModel viewModel;

        public EventsPage()
        {
            InitializeComponent();

            // The same instance is kept in the field so OnAppearing can refresh it.
            BindingContext = viewModel = new EventsViewModel();
        }

        private async void OnSelectionChanged(object sender, EventArgs e)
        {
            var view = sender as SfEffectsView;
            var context = view.BindingContext as Models.Event;
            if (context == null)
                return;

            // Awaited before the selection is cleared, so the item stays selected until the
            // browser call returns.
            await Browser.OpenAsync(context.GetUrl(), new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Show
            });

            view.IsSelected = false;
        }

        protected override async void OnAppearing()
        {
            try
            {
                await viewModel.RefreshEventsAsync();
            }
            catch (Exception ex)
            {
                // Any exception from the refresh is reported only by this alert asking the user to
                // check their connection.
                await DisplayAlert(
                    "Erreur",
                    "Une erreur est survenue lors de la récupération des évènements.\n" +
                    "Merci de vérifier votre connexion Internet.",
                    "Ok");
            }

            // Runs after the refresh and any alert, whether or not loading failed.
            base.OnAppearing();
        }
    }
}
