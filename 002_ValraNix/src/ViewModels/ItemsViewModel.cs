/*
 * Backs a list of carols: each Search stores the needle and sets Items to the matches, taken from
 * all carols or, with the filter "fav", from the marked ones only. Toggling a star saves the
 * favourites and searches again with the last needle, so the shown list follows the change.
 */
using System.Collections.Generic;
using ValraNix.Models;
using Xamarin.Forms;

namespace ValraNix.ViewModels
{
    public class ItemsViewModel : BaseViewModel
    {
        private IEnumerable<Item> items;
        private string needle;

        public ItemsViewModel() : this(null)
        {
        }

        /// <summary>
        /// With the filter "fav", the list holds only the favourite carols.
        /// </summary>
        public ItemsViewModel(string filter = null)
        {
            Filter = filter;
            Title = IsFavorites ? "Mes cantiques favoris" : "Tous les cantiques";
            FavoriteImageCommand = new Command<Item>(item =>
            {
                item.IsFavorite = !item.IsFavorite;
                DataStore.UpdateFavorites();
                // Searches again so that the favourites page drops an unmarked carol.
                Search(needle);
            });
            // Fills Items before any search, with every carol the filter allows.
            Search(null);
        }

        public string Filter { get; }

        private bool IsFavorites => Filter == "fav";

        public IEnumerable<Item> Items
        {
            get { return items; }
            set { SetProperty(ref items, value); }
        }

        public string NoResultText => IsFavorites
            ? "Aucun cantique favori pour l'instant : touchez l'étoile d'un cantique pour l'ajouter."
            : "Aucun cantique ne correspond à votre recherche.";

        public Command<Item> FavoriteImageCommand { get; }

        public void Search(string needle)
        {
            this.needle = needle;
            // The favourites path filters a fresh list from GetFavoritesItems, so a carol unmarked
            // on another page drops out at the next Search.
            Items = IsFavorites ? DataStore.FilterItems(needle, DataStore.GetFavoritesItems()) : DataStore.GetItems(needle);
        }
    }
}
