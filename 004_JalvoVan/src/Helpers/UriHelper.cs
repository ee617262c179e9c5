using System.Linq;

namespace JalvoVan.Helpers {
    public static class UriHelper {
        /// <summary>
        /// Joins the base address and the route segments with single slashes:
        /// ("http://h:3081/MobApi/", "/NewMessages", "T1") gives "http://h:3081/MobApi/NewMessages/T1".
        /// Null or empty segments are skipped.
        /// </summary>
        public static string CombineUri(params string[] uriParts) {
            var parts = uriParts.Where(p => !string.IsNullOrEmpty(p)).ToArray();
            if (parts.Length == 0) return string.Empty;
            var uri = parts[0].TrimEnd('/');
            for (int i = 1; i < parts.Length; i++) {
                uri = uri + "/" + parts[i].Trim('/');
            }
            return uri;
        }
    }
}
