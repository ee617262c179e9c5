/*
 * Shows pressed feedback on an Android native control: its background turns light gray on a touch
 * or button press and goes transparent when the gesture ends, is cancelled, lands outside or
 * scrolls. OnAttached hooks OnTouch to the control's Touch event and OnDetached unhooks it, both
 * guarded by _attached so repeated calls don't subscribe twice.
 */
using Android.Views;
using Android.Content;
using Android.Graphics;
using JalvoVan.Droid.Effects;
using Xamarin.Forms.Platform.Android;
using JalvoVan;
using Xamarin.Forms;
using Color = Android.Graphics.Color;
using View = Android.Views.View;

[assembly: ExportEffect(typeof(AndroidTouchEffect), "TouchEffect")]
namespace JalvoVan.Droid.Effects
{
    public class AndroidTouchEffect : PlatformEffect
    {
        bool _attached;

        public static void Initialize() { }

        protected override void OnAttached()
        {
            if (!_attached)
            {
                if (Control != null)
                {
                    Control.Touch += OnTouch;
                }

                _attached = true;
            }
        }

        void OnTouch(object sender, View.TouchEventArgs args)
        {
            if (args.Event.ActionMasked == MotionEventActions.Down)
            {
                SetColor(Color.LightGray);
            }
            else if (args.Event.ActionMasked == MotionEventActions.ButtonPress)
            {
                SetColor(Color.LightGray);
            }
            else if (args.Event.ActionMasked == MotionEventActions.PointerDown)
            {
                SetColor(Color.LightGray);
            }
            else if (args.Event.ActionMasked == MotionEventActions.Up ||
                args.Event.ActionMasked == MotionEventActions.PointerUp ||
                args.Event.ActionMasked == MotionEventActions.Cancel ||
                args.Event.ActionMasked == MotionEventActions.Outside ||
                args.Event.ActionMasked == MotionEventActions.Scroll)
            {
                // Transparent replaces whatever background the control had before the press rather
                // than restoring it.
                SetColor(Color.Transparent);
            }
            // Leaving Handled false lets the event continue to the view's own touch handling, so
            // taps and clicks still reach it.
            args.Handled = false;           // IMPORTANT to set this to false!
        }

        void SetColor(Color color)
        {
            if (Control != null)
            {
                Control.SetBackgroundColor(color);
            }
        }
        protected override void OnDetached()
        {
            if (_attached)
            {
                if (Control != null)
                {
                    Control.Touch -= OnTouch;
                }

                _attached = false;
            }
        }
    } }
