// Stand-in for Syncfusion's SfBusyIndicator (Syncfusion.SfBusyIndicator.XForms), which NuGet does
// not serve: a content view that shows its Title while it is visible.
using Xamarin.Forms;

namespace Syncfusion.SfBusyIndicator.XForms
{
    public enum AnimationTypes
    {
        Ball
    }

    public class SfBusyIndicator : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(
            nameof(Title), typeof(string), typeof(SfBusyIndicator));

        public static readonly BindableProperty EnableAnimationProperty = BindableProperty.Create(
            nameof(EnableAnimation), typeof(bool), typeof(SfBusyIndicator), true);

        /// <summary>
        /// Only the Title shows here. Syncfusion's indicator also draws the animation that these
        /// properties configure.
        /// </summary>
        public SfBusyIndicator()
        {
            var title = new Label();
            title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
            Content = title;
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public bool EnableAnimation
        {
            get => (bool)GetValue(EnableAnimationProperty);
            set => SetValue(EnableAnimationProperty, value);
        }

        public AnimationTypes AnimationType { get; set; }
        public double ViewBoxHeight { get; set; }
        public double ViewBoxWidth { get; set; }
        public Color TextColor { get; set; }
    }
}
