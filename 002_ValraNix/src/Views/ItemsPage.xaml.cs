/*
 * Shows the item collection for an optional filter, lets the user search it, and switches between
 * a list and a grid layout. The chosen layout is stored in Preferences under a key built from the
 * filter, so each filter remembers its own mode. Tapping an item opens a detail page whose search
 * box writes its text back into this page's filter box and pops back. The search then reruns with
 * that text when this page reappears.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using ValraNix.Models;
using ValraNix.ViewModels;
using Syncfusion.ListView.XForms;
using Xamarin.Forms.Xaml;
using ValraNix.Forms.Helpers;
using Xamarin.Essentials;

namespace ValraNix.Views
{
    [DesignTimeVisible(false)]
    public partial class ItemsPage : BaseNightModeContentPage
    {
        readonly ItemsViewModel viewModel;
        string filter;

        /// <summary>
        /// Chains with a null filter, so this page uses the shared "viewMode" preference key.
        /// </summary>
        public ItemsPage() : this(null)
        {
        }

        public ItemsPage(string filter = null)
        {
            ViewModeCommand = new Command(Handle_ViewButtonPressed);
            this.filter = filter;
            InitializeComponent();

            BindingContext = viewModel = new ItemsViewModel(filter);

            RefreshListLayout();
        }

        async void OnItemSelected(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs args)
        {
            if (!(args.ItemData is Item item))
                return;

            var page = new ItemDetailPage(new ItemDetailViewModel(item));
            // The detail page's search button copies its text here and returns. OnAppearing then
            // runs the search with that text.
            page.filterText.SearchButtonPressed += async delegate (object s, EventArgs e) {
                filterText.Text = page.filterText.Text;
                await Navigation.PopAsync();
            };

            await Navigation.PushAsync(page);
            ItemsListView.SelectedItem = null;
        }

        public void Handle_SearchButtonPressed(object sender, EventArgs e)
        {
            Search(filterText.Text);
        }

        public void Search(string needle)
        {
            viewModel.Search(needle);
        }

        public Command ViewModeCommand { get; }
        public void Handle_ViewButtonPressed()
        {
            SetViewMode();
        }

        public string ViewMode
        {
            get {
                return GetViewMode();
            }
        }

        string GetViewMode()
        {
            // For example, filter "books" gives the key "booksviewMode", while a null or empty
            // filter gives "viewMode". With no stored value the mode is "grid".
            var preferenceName = string.IsNullOrEmpty(filter) ? "viewMode" : filter + "viewMode";
            var preferenceDefaultValue = "grid";
            return Preferences.Get(preferenceName, preferenceDefaultValue);
        }

        string GetViewModePreferenceName()
        {
            return string.IsNullOrEmpty(filter) ? "viewMode" : filter + "viewMode";
        }

        void SetViewMode()
        {
            var preferenceName = GetViewModePreferenceName();
            var viewMode = GetViewMode();
            // Any stored value other than "list" or "grid" switches to "list".
            var newViewMode = "list";

            switch (viewMode)
            {
                case "list":
                    newViewMode = "grid";
                    break;
                case "grid":
                    newViewMode = "list";
                    break;
            }
            Preferences.Set(preferenceName, newViewMode);
            RefreshListLayout(newViewMode);
            // Raises the change for ViewMode so bindings re-read the getter, which now returns the
            // newly stored value.
            OnPropertyChanged("ViewMode");
        }

        void RefreshListLayout(string viewMode = null)
        {
            if (viewMode is null)
                viewMode = GetViewMode();

            // An unrecognised mode leaves the template, size and layout manager unchanged.
            switch (viewMode)
            {
                case "list":
                    ItemsListView.ItemTemplate = (DataTemplate)Resources["ListDataTemplate"];
                    // Rows are 80 high on phones and 120 elsewhere. Grid cells are 150 or 170 with
                    // 2 or 4 columns.
                    ItemsListView.ItemSize = Device.Idiom == TargetIdiom.Phone ? 80 : 120;
                    ItemsListView.LayoutManager = new LinearLayout();
                    break;
                case "grid":
                    ItemsListView.ItemTemplate = (DataTemplate)Resources["GridDataTemplate"];
                    ItemsListView.ItemSize = Device.Idiom == TargetIdiom.Phone ? 150 : 170;
                    ItemsListView.LayoutManager = new GridLayout {
                        SpanCount = Device.Idiom == TargetIdiom.Phone ? 2 : 4
                    };
                    break;
            }
        }

        protected override void OnAppearing()
        {
            // Reruns the search every time the page appears, including after returning from a
            // detail page.
            viewModel.Search(filterText.Text);
            base.OnAppearing();
        }
    }
}
