/*
 * Builds the menu list and routes selections: ordinary entries are remembered as the current page
 * and passed to the main page's NavigateFromMenu, while the night-mode entry toggles the theme,
 * relabels itself and closes the menu through IsPresented without navigating.
 */
using ValraNix.Forms.Helpers;
using ValraNix.Models;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValraNix.Views
{
    [DesignTimeVisible(false)]
    public partial class MenuPage : BaseNightModeContentPage
    {
        ObservableCollection<HomeMenuItem> menuItems;

        /// <summary>
        /// Cast with as, so this is null when the application's main page is not a MainPage.
        /// </summary>
        MainPage RootPage => Application.Current.MainPage as MainPage;

        /// <summary>
        /// Id of the last entry navigated to, used to move the selection back after the night-mode
        /// entry is tapped.
        /// </summary>
        int currentMenuItemId;

        public MenuPage()
        {
            InitializeComponent();

            menuItems = new ObservableCollection<HomeMenuItem>
            {
                new HomeMenuItem { Id = MenuItemType.AllItems, Title="Tous les cantiques" },
                new HomeMenuItem { Id = MenuItemType.Favorites, Title="Mes cantiques favoris" },
                new HomeMenuItem { Id = MenuItemType.Agenda, Title="L'agenda des Chantés Nwel" },
                new HomeMenuItem { Id = MenuItemType.NightMode, Title=NightModeHelper.GetNightModeMenuTitle() },
                new HomeMenuItem { Id = MenuItemType.About, Title = "À propos" },
            };

            ListViewMenu.ItemsSource = menuItems;
            // Set before the ItemSelected handler is attached, so this initial selection does not
            // trigger navigation.
            ListViewMenu.SelectedItem = menuItems[0];
            ListViewMenu.ItemSelected += async (sender, e) =>
            {
                // A null selected item means the selection was cleared, so there is nothing to act
                // on.
                if (e.SelectedItem == null)
                    return;

                var id = (int)((HomeMenuItem)e.SelectedItem).Id;

                if(id == (int)MenuItemType.NightMode)
                {
                    ListViewMenu.SelectedItem = menuItems.Where(m => (int)m.Id == currentMenuItemId).First();
                    NightModeHelper.ToggleNightMode();
                    // Read after the toggle so the label reflects the mode just switched to.
                    menuItems.Where(m => m.Id == MenuItemType.NightMode).First().Title = NightModeHelper.GetNightModeMenuTitle();
                    RootPage.IsPresented = false;
                }
                else
                {
                    currentMenuItemId = id;
                    await RootPage.NavigateFromMenu(id);
                }
            };
        }
    }
}
