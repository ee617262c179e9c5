// Stand-in for Android.Views (Mono.Android): views with their touch event and background, the window's
// decor view and the motion events, headless (DispatchTouchEvent delivers a touch).
using System;
using Android.Content;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }

        public Context Context { get; }
        public Graphics.Color BackgroundColor { get; private set; }
        /// <summary>
        /// Only stored here; nothing on screen is hidden or shown.
        /// </summary>
        public StatusBarVisibility SystemUiVisibility { get; set; }

        public event EventHandler<TouchEventArgs> Touch;

        public void SetBackgroundColor(Graphics.Color color) { BackgroundColor = color; }

        /// <summary>Delivers a touch to the view; true when a Touch handler handled it.</summary>
        public bool DispatchTouchEvent(MotionEvent e) {
            // Without a Touch handler this returns false, where Android would pass the event on to
            // the view's own OnTouchEvent.
            var handler = Touch;
            if (handler == null) return false;
            var args = new TouchEventArgs(true, e);
            handler(this, args);
            return args.Handled;
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }
    }

    public sealed class Window : Java.Lang.Object
    {
        internal Window(Context context) { DecorView = new ViewGroup(context); }

        public View DecorView { get; }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Outside = 4,
        PointerDown = 5,
        PointerUp = 6,
        Scroll = 8,
        ButtonPress = 11
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        MotionEvent(MotionEventActions action, float x, float y) {
            Action = action;
            X = x;
            Y = y;
        }

        /// <summary>
        /// downTime, eventTime and metaState are dropped; Android keeps them in the event.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
            => new MotionEvent(action, x, y);

        public MotionEventActions Action { get; }
        public MotionEventActions ActionMasked => (MotionEventActions)((int)Action & 0xff);
        public float X { get; }
        public float Y { get; }
    }

    [Flags]
    public enum SystemUiFlags
    {
        HideNavigation = 2,
        ImmersiveSticky = 4096
    }

    [Flags]
    public enum StatusBarVisibility
    {
        Visible = 0,
        Hidden = 1
    }

    [Flags]
    public enum WindowManagerFlags
    {
        Fullscreen = 1024
    }
}
