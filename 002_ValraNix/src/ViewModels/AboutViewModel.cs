/*
 * Supplies the about screen's title and a command that opens a fixed web page in the system
 * browser through Xamarin.Essentials Launcher.
 */
using System;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Essentials;

namespace ValraNix.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        public AboutViewModel()
        {
            Title = "À propos";

            OpenWebCommand = new Command(() => Launcher.OpenAsync(new Uri("https://www.studio.example")));
        }

        public ICommand OpenWebCommand { get; }
    }
}
