// Stand-in for Android's main thread and its message loop (Looper/Handler of Mono.Android). The host
// runs the loop (Run); a test may run the pending work itself (RunUntilIdle, RunUntil). Work posted
// here (Device.BeginInvokeOnMainThread, timers, alarms, activity results, pending intents, the
// continuations of awaits begun on the main thread) runs on the thread that runs the loop.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.App
{
    public static class MainLooper
    {
        static readonly object gate = new object();
        static readonly SortedDictionary<(long due, long seq), Action> queue = new SortedDictionary<(long, long), Action>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static readonly LooperSynchronizationContext context = new LooperSynchronizationContext();
        static long seq;
        static bool quit;
        static Thread mainThread;

        /// <summary>True on the thread that runs (or last ran) the loop.</summary>
        public static bool IsMainThread => Thread.CurrentThread == mainThread;

        public static void Post(Action action) => PostDelayed(action, TimeSpan.Zero);

        public static void PostDelayed(Action action, TimeSpan delay) {
            if (action == null) throw new ArgumentNullException(nameof(action));
            long due = clock.ElapsedMilliseconds + Math.Max(0L, (long)delay.TotalMilliseconds);
            lock (gate) {
                queue.Add((due, seq++), action);
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Runs the loop on the calling thread until Quit() or the token is cancelled.</summary>
        public static void Run(CancellationToken cancel = default) {
            mainThread = Thread.CurrentThread;
            lock (gate) quit = false;
            using (cancel.Register(() => { lock (gate) Monitor.PulseAll(gate); })) {
                while (true) {
                    Action next = Take(long.MaxValue, () => quit || cancel.IsCancellationRequested);
                    if (next == null) return;
                    Invoke(next);
                }
            }
        }

        /// <summary>Ends Run (finishing the app's activity or Forms' QuitApplication does it).</summary>
        public static void Quit() {
            lock (gate) {
                quit = true;
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Runs on the calling thread the work that is due now, until none is left; returns how many ran.</summary>
        public static int RunUntilIdle() {
            mainThread = Thread.CurrentThread;
            int count = 0;
            Action next;
            while ((next = Take(0, null)) != null) {
                Invoke(next);
                count++;
            }
            return count;
        }

        /// <summary>Runs the loop on the calling thread, waiting for work as it comes, until the condition
        /// holds (checked before and after each piece of work) or the timeout passes; returns the condition.</summary>
        public static bool RunUntil(Func<bool> condition, TimeSpan timeout) {
            mainThread = Thread.CurrentThread;
            long deadline = clock.ElapsedMilliseconds + (long)timeout.TotalMilliseconds;
            while (!condition()) {
                Action next = Take(deadline, null);
                if (next == null) return condition();
                Invoke(next);
            }
            return true;
        }

        /// <summary>Makes the calling thread the main thread and runs the action there at once, as the
        /// system does for an activity's lifecycle calls.</summary>
        public static void Invoke(Action action) {
            mainThread = Thread.CurrentThread;
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try {
                action();
            }
            finally {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        // The first piece of work due; waits for it until the deadline (loop clock), or returns null.
        static Action Take(long deadline, Func<bool> stop) {
            lock (gate) {
                while (stop == null || !stop()) {
                    long now = clock.ElapsedMilliseconds;
                    long wait = deadline - now;
                    if (queue.Count > 0) {
                        var first = FirstKey();
                        if (first.due <= now) {
                            Action action = queue[first];
                            queue.Remove(first);
                            return action;
                        }
                        wait = Math.Min(wait, first.due - now);
                    }
                    if (deadline <= now) return null;
                    Monitor.Wait(gate, (int)Math.Min(wait, int.MaxValue));
                }
                return null;
            }
        }

        static (long due, long seq) FirstKey() {
            using (var e = queue.Keys.GetEnumerator()) {
                e.MoveNext();
                return e.Current;
            }
        }

        sealed class LooperSynchronizationContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => MainLooper.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) {
                if (IsMainThread) {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim()) {
                    MainLooper.Post(() => { try { d(state); } finally { done.Set(); } });
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
