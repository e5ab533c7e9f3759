using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using ValraNix.Models;
using Xamarin.Essentials;

namespace ValraNix.Services
{
    public class DataStore : IDataStore<Item>
    {
        /// <summary>
        /// The pages of the favourite carols, comma-separated.
        /// </summary>
        private const string FavoritesPreference = "Favorites";

        private readonly List<Item> items = new List<Item>();

        /// <summary>
        /// Loads the carols shipped in Data/carols.xml and marks the favourites kept in Preferences.
        /// </summary>
        public DataStore()
        {
            var favorites = Preferences.Get(FavoritesPreference, "").Split(',');
            using (var stream = typeof(DataStore).Assembly.GetManifestResourceStream("ValraNix.Data.carols.xml"))
            {
                foreach (var carol in XDocument.Load(stream).Root.Elements("carol"))
                {
                    AddItem(new Item
                    {
                        Page = (int)carol.Attribute("page"),
                        Title = (string)carol.Attribute("title"),
                        Text = carol.Value.Trim(),
                        IsFavorite = favorites.Contains((string)carol.Attribute("page"))
                    });
                }
            }
        }

        public bool AddItem(Item item)
        {
            items.Add(item);
            return true;
        }

        public IEnumerable<Item> GetItems(string needle = null)
        {
            return FilterItems(needle, items);
        }

        public IEnumerable<Item> GetFavoritesItems()
        {
            return items.Where(item => item.IsFavorite).ToList();
        }

        public void UpdateFavorites()
        {
            Preferences.Set(FavoritesPreference, string.Join(",", GetFavoritesItems().Select(item => item.Page)));
        }

        /// <summary>
        /// The items whose page number is the needle, or whose title or lyrics hold it, whatever
        /// the case; all of them for an empty needle.
        /// </summary>
        public IEnumerable<Item> FilterItems(string needle, IEnumerable<Item> items)
        {
            needle = needle?.Trim();
            if (string.IsNullOrEmpty(needle))
                return items.ToList();

            var compare = CultureInfo.InvariantCulture.CompareInfo;
            return items.Where(item => item.Page.ToString() == needle
                || compare.IndexOf(item.Title, needle, CompareOptions.IgnoreCase) >= 0
                || compare.IndexOf(item.Text, needle, CompareOptions.IgnoreCase) >= 0).ToList();
        }
    }
}
