// Stand-in for the Android system starting the app: the short example doing Android's part and no more.
// It creates the launcher activity (MainActivity), starts it (OnCreate, OnStart, OnResume) and runs the
// main thread's loop until the app finishes (Finish) or Ctrl+C. JALVOVAN_DATA_DIR, when set, is the
// folder of the app's data (its preferences file).
using System;
using System.Threading;
using Android.App;
using JalvoVan.Droid;

namespace AndroidHost
{
    static class Program
    {
        static void Main()
        {
            using (var stop = new CancellationTokenSource()) {
                Console.CancelKeyPress += (sender, e) => {
                    e.Cancel = true;
                    stop.Cancel();
                };
                new MainActivity().Launch();
                MainLooper.Run(stop.Token);
            }
        }
    }
}
