using Xamarin.Forms;

namespace ValraNix.Forms.Helpers
{
    /// <summary>
    /// The grid that the pages use as the touch target around an icon.
    /// </summary>
    public class GridExt : Grid
    {
    }
}
