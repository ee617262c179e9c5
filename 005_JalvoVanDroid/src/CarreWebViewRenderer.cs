/*
 * Replaces the renderer for every Xamarin.Forms WebView. Pages get JavaScript enabled and an
 * emptied cache, and web permission requests are turned into a non-cancelable dialog. The dialog
 * lists the requesting origin and resources and either grants exactly that set or denies it.
 */
using Android.Annotation;
using Android.App;
using Android.Content;
using Android.Webkit;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using JalvoVan;
using JalvoVan.Droid;


[assembly: ExportRenderer(typeof(Xamarin.Forms.WebView), typeof(CarreWebViewRenderer))]
namespace JalvoVan.Droid
{
    public class CarreWebViewRenderer : WebViewRenderer
    {
        Activity mContext;

        public CarreWebViewRenderer(Context context) : base(context)
        {
            // mContext is null when the renderer's context is not an Activity. MyWebClient needs
            // it both to reach the UI thread and to build the dialog.
            this.mContext = context as Activity;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);
            Control.Settings.JavaScriptEnabled = true;
            // Passing true also deletes the disk cache, and this runs each time the element
            // changes.
            Control.ClearCache(true);
            Control.SetWebChromeClient(new MyWebClient(this.mContext));
        }

        public class MyWebClient : WebChromeClient
        {
            Activity mContext;

            public MyWebClient(Activity context)
            {
                this.mContext = context;
            }

            [TargetApi(Value = 21)]
            public override void OnPermissionRequest(PermissionRequest request)
            {
                // The dialog is posted to the UI thread. SetCancelable(false) means the request
                // always ends with a Grant or a Deny rather than being left unanswered.
                mContext.RunOnUiThread(() => {
                    var resources = request.GetResources();
                    new AlertDialog.Builder(mContext)
                        .SetTitle("Autorisation")
                        .SetMessage(request.Origin + "\n" + string.Join("\n", resources))
                        .SetPositiveButton("Autoriser", (sender, args) => request.Grant(resources))
                        .SetNegativeButton("Refuser", (sender, args) => request.Deny())
                        .SetCancelable(false)
                        .Show();
                });
            }
        }
    }
}
