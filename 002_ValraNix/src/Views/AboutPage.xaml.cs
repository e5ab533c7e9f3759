/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in compiled XAML.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValraNix.Views
{
	[DesignTimeVisible(false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
	{
		public AboutPage()
		{
			// Builds the XAML-declared controls, so it must run before any of them are used.
			InitializeComponent();
		}
	}
}
