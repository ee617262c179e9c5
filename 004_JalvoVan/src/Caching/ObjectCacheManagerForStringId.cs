using System.Collections.Generic;
using System.Linq;

namespace JalvoVan.Caching {
    /// <summary>
    /// Same cache as ObjectCacheManager, keyed by a string (name, code, barcode). Keys are exact
    /// and case-sensitive; a null key is never stored and never found.
    /// </summary>
    public class ObjectCacheManagerForStringId<T> {

        private readonly Dictionary<string, T> _Items = new Dictionary<string, T>();

        public int Count {
            get { lock (_Items) return _Items.Count; }
        }

        /// <summary>
        /// Adds the entry or replaces the one with the same key; a null key is ignored.
        /// </summary>
        public void Refresh(string id, T instance) {
            if (id == null) return;
            lock (_Items) _Items[id] = instance;
        }

        public bool Contains(string id) {
            if (id == null) return false;
            lock (_Items) return _Items.ContainsKey(id);
        }

        public T GetInstance(string id) {
            if (id == null) return default(T);
            lock (_Items) return _Items.TryGetValue(id, out var instance) ? instance : default(T);
        }

        public IEnumerable<T> GetInstances() {
            lock (_Items) return _Items.Values.ToArray();
        }
    }
}
