/*
 * Colour resource dictionary; InitializeComponent fills it from its XAML.
 */
using Xamarin.Forms;

namespace ValraNix.Forms.Resources
{
    public partial class Colors : ResourceDictionary
    {
        public Colors()
        {
            InitializeComponent();
        }
    }
}
