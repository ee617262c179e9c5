// Stand-in for Xamarin.Forms' Android platform part (Xamarin.Forms.Platform.Android), headless: the
// activity that loads the Forms application, the WebView renderer's native web view, and the base of
// Android effects.
using System;
using Android.Content;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        Application application;
        bool started;

        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        /// <summary>Makes the application the current one; it starts when the activity starts (OnStart).</summary>
        protected void LoadApplication(Application application) {
            this.application = application ?? throw new ArgumentNullException(nameof(application));
            Application.SetCurrentApplication(application);
        }

        protected override void OnStart() {
            base.OnStart();
            if (!started && application != null) {
                started = true;
                application.SendStart();
            }
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    /// <summary>Renders a Forms WebView on an Android web view (Control), made when an element is set.</summary>
    public class WebViewRenderer : global::Android.Views.ViewGroup
    {
        public WebViewRenderer(Context context) : base(context) { }

        public WebView Element { get; private set; }
        public global::Android.Webkit.WebView Control { get; private set; }

        public void SetElement(WebView element) {
            WebView old = Element;
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<WebView>(old, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<WebView> e) {
            if (e.NewElement != null && Control == null)
                Control = new global::Android.Webkit.WebView(Context);
        }
    }

    public abstract class PlatformEffect : PlatformEffect<global::Android.Views.ViewGroup, global::Android.Views.View>
    {
    }
}
