using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvoVan.Caching {
    /// <summary>
    /// In-memory cache of objects keyed by their Guid id. Reads never throw on a missing id:
    /// GetInstance then returns default(T). Thread-safe, since background tasks and the screens
    /// share the same caches.
    /// </summary>
    public class ObjectCacheManager<T> {

        private readonly Dictionary<Guid, T> _Items = new Dictionary<Guid, T>();

        public int Count {
            get { lock (_Items) return _Items.Count; }
        }

        /// <summary>
        /// Adds a new entry; an id already present throws, as Dictionary.Add does.
        /// </summary>
        public void Add(Guid id, T instance) {
            lock (_Items) _Items.Add(id, instance);
        }

        /// <summary>
        /// Adds the entry or replaces the one with the same id.
        /// </summary>
        public void Refresh(Guid id, T instance) {
            lock (_Items) _Items[id] = instance;
        }

        public bool Contains(Guid id) {
            lock (_Items) return _Items.ContainsKey(id);
        }

        public T GetInstance(Guid id) {
            lock (_Items) return _Items.TryGetValue(id, out var instance) ? instance : default(T);
        }

        /// <summary>
        /// Snapshot of the entries, so callers may enumerate it while the cache changes.
        /// </summary>
        public IEnumerable<T> GetInstances() {
            lock (_Items) return _Items.Values.ToArray();
        }

        public bool Remove(Guid id) {
            lock (_Items) return _Items.Remove(id);
        }
    }
}
