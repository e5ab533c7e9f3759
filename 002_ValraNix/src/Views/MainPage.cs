using System.Collections.Generic;
using System.Threading.Tasks;
using ValraNix.Models;
using Xamarin.Forms;

namespace ValraNix.Views
{
    /// <summary>
    /// The flyout: MenuPage is the menu, and the detail starts on the list of all carols.
    /// </summary>
    public class MainPage : FlyoutPage
    {
        readonly Dictionary<int, NavigationPage> menuPages = new Dictionary<int, NavigationPage>();

        public MainPage()
        {
            Flyout = new MenuPage();
            Detail = menuPages[(int)MenuItemType.AllItems] = new NavigationPage(new ItemsPage());
        }

        /// <summary>
        /// Opens the menu entry's page, made once and kept, and closes the flyout.
        /// </summary>
        public Task NavigateFromMenu(int id)
        {
            if (!menuPages.TryGetValue(id, out var page))
            {
                switch ((MenuItemType)id)
                {
                    case MenuItemType.Favorites:
                        page = new NavigationPage(new ItemsPage("fav"));
                        break;
                    case MenuItemType.Agenda:
                        page = new NavigationPage(new EventsPage());
                        break;
                    case MenuItemType.About:
                        page = new NavigationPage(new AboutPage());
                        break;
                    default:
                        page = new NavigationPage(new ItemsPage());
                        break;
                }
                menuPages[id] = page;
            }

            Detail = page;
            IsPresented = false;
            return Task.CompletedTask;
        }
    }
}
