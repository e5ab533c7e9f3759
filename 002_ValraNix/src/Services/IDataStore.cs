/*
 * Describes an item store that adds items, lists them optionally filtered by a search needle, and
 * keeps track of favorites.
 */
using System.Collections.Generic;
using ValraNix.Models;
using Xamarin.Forms;

namespace ValraNix.Services
{
    public interface IDataStore<T>
    {
        bool AddItem(T item);
        IEnumerable<T> GetItems(string needle = null);
        IEnumerable<T> GetFavoritesItems();
        void UpdateFavorites();
        IEnumerable<T> FilterItems(string needle, IEnumerable<T> items);
    }
}
