// Stand-in for Android.Webkit and Android.Widget (Mono.Android): the web view the Forms WebView renderer
// drives, its settings and chrome client, and a page's permission request, headless (no page is loaded;
// a test may call the chrome client's OnPermissionRequest with a PermissionRequest).
using System;
using Android.Content;

namespace Android.Widget
{
    public class AbsoluteLayout : Views.ViewGroup
    {
        public AbsoluteLayout(Context context) : base(context) { }
    }
}

namespace Android.Webkit
{
    public class WebView : Widget.AbsoluteLayout
    {
        public WebView(Context context) : base(context) { }

        public WebSettings Settings { get; } = new WebSettings();
        public WebChromeClient WebChromeClient { get; private set; }
        /// <summary>How many times the cache was cleared (the headless view keeps no cache).</summary>
        public int CacheClears { get; private set; }

        public void ClearCache(bool includeDiskFiles) { CacheClears++; }

        public void SetWebChromeClient(WebChromeClient client) { WebChromeClient = client; }
    }

    public sealed class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        /// <summary>By default a page's request is denied.</summary>
        public virtual void OnPermissionRequest(PermissionRequest request) => request.Deny();
    }

    public class PermissionRequest : Java.Lang.Object
    {
        readonly string[] resources;

        public PermissionRequest(Uri origin, string[] resources) {
            Origin = origin;
            this.resources = resources;
        }

        public Uri Origin { get; }
        /// <summary>What was answered: the resources granted, or null when denied or not answered yet.</summary>
        public string[] Granted { get; private set; }
        public bool Denied { get; private set; }

        public string[] GetResources() => (string[])resources.Clone();
        public void Grant(string[] resources) { Granted = resources; }
        public void Deny() { Denied = true; }
    }
}
