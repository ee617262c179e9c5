using Xamarin.Forms;

namespace JalvoVan.Animations
{
    /// <summary>
    /// Settings of a colour blink declared as a page resource (the order page's error blink):
    /// from FromColor to Color, alternating with AlternateColors, Duration in milliseconds,
    /// repeated TotalAnimationRepeat times, back to the start colour when ReverseFrom is set, and
    /// BackgroundColor as the colour left at the end. Only the XAML sets these; nothing runs it.
    /// </summary>
    public class ColorAnimation
    {
        public Color FromColor { get; set; }
        public Color Color { get; set; }
        public Color AlternateColors { get; set; }
        public Color BackgroundColor { get; set; }
        public uint Duration { get; set; }
        public int TotalAnimationRepeat { get; set; }
        public bool ReverseFrom { get; set; }
    }
}
