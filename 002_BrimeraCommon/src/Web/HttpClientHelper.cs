/*
 * Joins path segments with '/' and leaves slashes inside each segment unchanged, so 'a/' and 'b'
 * give 'a//b'.
 */
using System.Linq;

namespace Brimera.Common.Web
{
    public static class HttpClientHelper
    {
        public static string Combine(params string[] paths)
        {
            return string.Join("/", paths);
        }
    }
}
