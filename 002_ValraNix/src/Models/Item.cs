using System.ComponentModel;

namespace ValraNix.Models
{
    /// <summary>
    /// A carol: its page in the booklet, its title and its lyrics (stanzas split by a blank line).
    /// </summary>
    public class Item : INotifyPropertyChanged
    {
        private bool isFavorite;

        public int Page { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Raises PropertyChanged, so the star shows a change.
        /// </summary>
        public bool IsFavorite
        {
            get { return isFavorite; }
            set
            {
                isFavorite = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsFavorite)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
