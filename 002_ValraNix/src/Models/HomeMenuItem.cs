using System.ComponentModel;

namespace ValraNix.Models
{
    public class HomeMenuItem : INotifyPropertyChanged
    {
        private string title;

        public MenuItemType Id { get; set; }

        /// <summary>
        /// Raises PropertyChanged, so the menu row shows a title set after a night-mode toggle.
        /// </summary>
        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Title)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
