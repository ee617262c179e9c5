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
                TrackPages(application);
                application.SendStart();
            }
        }

        // What the platform's renderers do on a device: the page that comes on screen gets Appearing, the
        // one it covers Disappearing (main page set, modal pushed or popped, navigation page push or pop).
        static void TrackPages(Application app) {
            Page shown = null;
            var tracked = new System.Collections.Generic.HashSet<NavigationPage>();
            void Show(Page page) {
                if (page == shown) return;
                shown?.SendDisappearing();
                shown = page;
                if (page is NavigationPage nav && tracked.Add(nav)) {
                    nav.Pushed += (s, e) => {
                        if (shown != nav) return;
                        var stack = nav.Navigation.NavigationStack;
                        if (stack.Count > 1) stack[stack.Count - 2].SendDisappearing();
                        e.Page.SendAppearing();
                    };
                    nav.Popped += (s, e) => {
                        if (shown != nav) return;
                        e.Page.SendDisappearing();
                        nav.CurrentPage?.SendAppearing();
                    };
                }
                page?.SendAppearing();
            }
            void Refresh() {
                Page top = app.MainPage;
                if (top != null && top.Navigation.ModalStack.Count > 0)
                    top = top.Navigation.ModalStack[top.Navigation.ModalStack.Count - 1];
                Show(top);
            }
            app.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Application.MainPage)) Refresh(); };
            app.ModalPushed += (s, e) => Refresh();
            app.ModalPopped += (s, e) => { if (e.Modal == shown) { shown = null; e.Modal.SendDisappearing(); } Refresh(); };
            Refresh();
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
