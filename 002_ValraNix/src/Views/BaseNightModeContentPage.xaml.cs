/*
 * Base page that reloads its color resources from NightModeHelper when it appears and when a
 * night-mode preference message arrives, so derived pages show the current palette.
 */
using System;
using System.ComponentModel;
using ValraNix.Forms.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValraNix.Views
{
    [DesignTimeVisible(false)]
    public partial class BaseNightModeContentPage : ContentPage
    {
        public BaseNightModeContentPage()
        {
            InitializeComponent();

            // The handler ignores the message payload and only reloads colors.
            MessagingCenter.Subscribe<object>(this, NightModeHelper.NightModePreference, sender =>
            {
                RefreshColors();
            });
        }

        protected override void OnAppearing()
        {
            RefreshColors();
        }

        /// <summary>
        /// Derived pages may override this to apply extra colors.
        /// </summary>
        protected virtual void RefreshColors()
        {
            // Runs on every appearance and every night-mode message: the dictionary from
            // GetColorDictionary replaces the one added before.
            Resources.MergedDictionaries.Clear();
            Resources.Add(NightModeHelper.GetColorDictionary());
        }
    }
}
