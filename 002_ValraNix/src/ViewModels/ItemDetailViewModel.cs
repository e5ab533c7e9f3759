using System.Linq;
using ValraNix.Models;
using Xamarin.Forms;

namespace ValraNix.ViewModels
{
    public class ItemDetailViewModel : BaseViewModel
    {
        private string text;

        public ItemDetailViewModel(Item item)
        {
            Item = item;
            Title = item.Title;
            FavoriteImageCommand = new Command(() =>
            {
                Item.IsFavorite = !Item.IsFavorite;
                DataStore.UpdateFavorites();
                OnPropertyChanged(nameof(IsFavorite));
            });
        }

        public Item Item { get; }

        public bool IsFavorite => Item.IsFavorite;

        /// <summary>
        /// The lyrics as an HTML page, one paragraph a stanza.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { SetProperty(ref text, value); }
        }

        public Command FavoriteImageCommand { get; }

        /// <summary>
        /// Rebuilds Text in the BackgroundColor and PrimaryTextColor of the given resources.
        /// </summary>
        public void RefreshText(ResourceDictionary resources)
        {
            var stanzas = Item.Text.Replace("\r", "").Split(new[] { "\n\n" }, System.StringSplitOptions.RemoveEmptyEntries)
                .Select(stanza => "<p>" + string.Join("<br>", stanza.Split('\n').Select(line => line.Trim())) + "</p>");
            Text = "<html><body style=\"background-color:" + ToCss(resources["BackgroundColor"]) + ";color:" + ToCss(resources["PrimaryTextColor"]) + "\">"
                + string.Concat(stanzas) + "</body></html>";
        }

        /// <summary>
        /// #RRGGBB, as CSS reads it (Color.ToHex puts the alpha first).
        /// </summary>
        private static string ToCss(object color)
        {
            var c = (Color)color;
            return "#" + string.Concat(new[] { c.R, c.G, c.B }.Select(part => ((int)System.Math.Round(part * 255)).ToString("X2")));
        }
    }
}
