using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Brimera.Services
{
    /// <summary>
    /// Runs the background tasks (sync, send, cash-in, abort, note) one after the other, in the
    /// order they were added, on a worker thread. A task that fails is tried again after a pause,
    /// up to MaxAttempts times, then dropped with its error kept in LastError.
    /// </summary>
    public class BGTaskManager
    {
        public const int MaxAttempts = 3;
        private static readonly TimeSpan RetryDelay = TimeSpan.FromSeconds(5);

        private static BGTaskManager S_Instance;
        private static readonly object S_Lock = new object();

        public static BGTaskManager Instance
        {
            get
            {
                lock (S_Lock)
                {
                    if (S_Instance == null) S_Instance = new BGTaskManager();
                    return S_Instance;
                }
            }
        }

        private readonly Queue<BGTask> _Tasks = new Queue<BGTask>();
        private bool _IsRunning;

        public string LastError { get; private set; }

        public int PendingCount
        {
            get { lock (_Tasks) return _Tasks.Count + (_IsRunning ? 1 : 0); }
        }

        /// <summary>
        /// Queues the task and starts the worker if it is idle; returns at once.
        /// </summary>
        public void AddTask(BGTask task)
        {
            lock (_Tasks)
            {
                _Tasks.Enqueue(task);
                if (_IsRunning) return;
                _IsRunning = true;
            }
            Task.Run(RunQueueAsync);
        }

        private async Task RunQueueAsync()
        {
            while (true)
            {
                BGTask task;
                lock (_Tasks)
                {
                    if (_Tasks.Count == 0)
                    {
                        _IsRunning = false;
                        return;
                    }
                    task = _Tasks.Dequeue();
                }

                for (int attempt = 1; attempt <= MaxAttempts; attempt++)
                {
                    try
                    {
                        if (await task.RunAsync()) break;
                        LastError = task.Name + " : échec";
                    }
                    catch (Exception ex)
                    {
                        LastError = task.Name + " : " + ex.Message;
                    }
                    if (attempt < MaxAttempts) await Task.Delay(RetryDelay);
                }
            }
        }
    }
}
