// Stand-in for Android.Graphics (Mono.Android): colours and bitmaps decoded from the app's resources.
namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb) { ToArgb = argb; }

        public int ToArgb { get; }

        public static Color LightGray => new Color(unchecked((int)0xFFCCCCCC));
        public static Color Transparent => new Color(0);
    }

    /// <summary>A bitmap decoded from a drawable resource; headless, it keeps only the resource id.</summary>
    public sealed class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int resourceId) { ResourceId = resourceId; }

        public int ResourceId { get; }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeResource(Content.Res.Resources res, int id) => new Bitmap(id);
    }
}
