/*
 * Enumerates the easing curves an animation can pick: linear plus in, out and in-out cubic, sine,
 * bounce and spring shapes.
 */
namespace JalvoVan.Animations.Base
{
    public enum EasingType
    {
        BounceIn,
        BounceOut,
        CubicIn,
        CubicInOut,
        CubicOut,
        Linear,
        SinIn,
        SinInOut,
        SinOut,
        SpringIn,
        SpringOut
    }
}
