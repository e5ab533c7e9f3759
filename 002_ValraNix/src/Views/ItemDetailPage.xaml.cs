/*
 * Binds an item's detail view model to a night-mode page and lets the user scale the text in its
 * web view. The saved zoom is applied shortly after the page appears, and pinches derive a new
 * zoom from the current one before sending it to the web view as a percentage.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ValraNix.ViewModels;
using System.Threading.Tasks;
using Xamarin.Essentials;
using ValraNix.Forms.Helpers;

namespace ValraNix.Views
{
    [DesignTimeVisible(false)]
    public partial class ItemDetailPage : BaseNightModeContentPage
    {
        private ItemDetailViewModel viewModel;
        /// <summary>
        /// Last zoom percentage sent to the web view, used as the base for each pinch update.
        /// </summary>
        private int currentTextZoom;
        public EventHandler OnSearchButtonPressed;

        public ItemDetailPage(ItemDetailViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = this.viewModel = viewModel;
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            await Task.Delay(100);
            UpdateTextZoom(TextZoomHelper.GetTextZoomPreference());
        }

        protected override void RefreshColors()
        {
            base.RefreshColors();
            viewModel.RefreshText(Resources);
        }

        private void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            UpdateTextZoom(TextZoomHelper.SetTextZoomFromScale(e.Scale, currentTextZoom));
        }

        private void UpdateTextZoom(int textZoom)
        {
            currentTextZoom = textZoom;
            // For example, a zoom of 120 sets the body's webkitTextSizeAdjust to '120%'; the
            // script call is not awaited.
            TextWebView.EvaluateJavaScriptAsync("document.getElementsByTagName('body')[0].style.webkitTextSizeAdjust= '" + textZoom.ToString() + "%'"); 
        }
    }
}
