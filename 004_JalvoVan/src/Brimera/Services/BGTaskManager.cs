using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace Brimera.Services
{
    /// <summary>
    /// Runs the background tasks (sync, send, cash-in, abort, note) one after the other, in the
    /// order they were added, on a worker thread. A task that fails is tried again after a pause,
    /// up to MaxAttempts times, then dropped with its error kept in LastError (cleared by the next task
    /// done); while the server does not answer, the task waits for it (those tries do not count). The
    /// queue is kept in the preferences until each task is done, so the tasks left survive a restart
    /// of the app. Changed is raised when a task is queued or ends.
    /// </summary>
    public class BGTaskManager
    {
        public const int MaxAttempts = 3;
        private static readonly TimeSpan RetryDelay = TimeSpan.FromSeconds(5);
        private const string StoreKey = "BGTasks";
        private static readonly JsonSerializerSettings StoreSettings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };

        private static BGTaskManager S_Instance;
        private static readonly object S_Lock = new object();

        public static BGTaskManager Instance
        {
            get
            {
                lock (S_Lock)
                {
                    if (S_Instance == null)
                    {
                        S_Instance = new BGTaskManager();
                        S_Instance.Start();
                    }
                    return S_Instance;
                }
            }
        }

        private readonly Queue<BGTask> _Tasks = new Queue<BGTask>();
        private bool _IsRunning;

        /// <summary>
        /// Reads the tasks the app left in its preferences (the start of the app, through Instance).
        /// </summary>
        public BGTaskManager()
        {
            string stored = Preferences.Get(StoreKey, null);
            if (!string.IsNullOrEmpty(stored))
                _Tasks = new Queue<BGTask>(JsonConvert.DeserializeObject<BGTask[]>(stored, StoreSettings));
        }

        public string LastError { get; private set; }

        public event Action Changed;

        public int PendingCount
        {
            get { lock (_Tasks) return _Tasks.Count; }
        }

        /// <summary>
        /// Queues the task and starts the worker if it is idle; returns at once.
        /// </summary>
        public void AddTask(BGTask task)
        {
            lock (_Tasks)
            {
                _Tasks.Enqueue(task);
                Save();
            }
            Changed?.Invoke();
            Start();
        }

        /// <summary>
        /// Starts the worker if it is idle and tasks are waiting.
        /// </summary>
        private void Start()
        {
            lock (_Tasks)
            {
                if (_IsRunning || _Tasks.Count == 0) return;
                _IsRunning = true;
            }
            Task.Run(RunQueueAsync);
        }

        private void Save()
        {
            Preferences.Set(StoreKey, JsonConvert.SerializeObject(_Tasks.ToArray(), typeof(BGTask[]), StoreSettings));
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
                    task = _Tasks.Peek();
                }

                bool isDone = false;
                string error = null;
                for (int attempt = 1; attempt <= MaxAttempts; attempt++)
                {
                    try
                    {
                        isDone = await task.RunAsync();
                        if (isDone) break;
                        error = task.Name + " : échec";
                    }
                    catch (Exception ex)
                    {
                        error = task.Name + " : " + ex.Message;
                        // No answer from the server (unreachable, time-out): this try does not count.
                        if (ex is TaskCanceledException || ex is HttpRequestException && ex.InnerException != null) attempt--;
                    }
                    if (attempt < MaxAttempts) await Task.Delay(RetryDelay);
                }
                LastError = isDone ? null : error;
                lock (_Tasks)
                {
                    _Tasks.Dequeue();
                    Save();
                }
                Changed?.Invoke();
            }
        }
    }
}
