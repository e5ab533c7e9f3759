// Stand-in for Syncfusion's SfEffectsView (Syncfusion.Core.XForms), which NuGet does not serve:
// a content view that, when a touch selects it, sets IsSelected and raises SelectionChanged.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.EffectsView
{
    [Flags]
    public enum SfEffects
    {
        None = 0,
        Ripple = 1,
        Highlight = 2,
        Selection = 4
    }

    public class SfEffectsView : ContentView
    {
        public static readonly BindableProperty RippleColorProperty = BindableProperty.Create(
            nameof(RippleColor), typeof(Color), typeof(SfEffectsView), Color.Default);

        public SfEffectsView()
        {
            var touch = new TapGestureRecognizer();
            touch.Tapped += (sender, e) =>
            {
                if (!TouchUpEffects.HasFlag(SfEffects.Selection))
                    return;
                IsSelected = true;
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            };
            GestureRecognizers.Add(touch);
        }

        public event EventHandler SelectionChanged;

        public Color RippleColor
        {
            get => (Color)GetValue(RippleColorProperty);
            set => SetValue(RippleColorProperty, value);
        }

        /// <summary>
        /// No effect draws anything here. Syncfusion's view draws ripples and highlights for these
        /// settings.
        /// </summary>
        public SfEffects TouchDownEffects { get; set; }
        public SfEffects TouchUpEffects { get; set; }
        public CornerRadius CornerRadius { get; set; }
        public bool IsSelected { get; set; }
    }
}
