// Stand-in for Xamarin.Essentials.Platform (Android part): Init keeps the activity the app runs in.
// The arguments are objects because this library is netstandard; the Android host passes its Activity and Bundle.
namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static object CurrentActivity { get; private set; }

        public static void Init(object activity, object bundle) {
            CurrentActivity = activity;
        }
    }
}
