// Stand-in for Prism (the outside WPF composition library), written for this project:
// the outcome and the parameters of RequestNavigate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Regions
{
    public class NavigationResult
    {
        /// <summary>
        /// Results here carry no navigation context, while Prism's NavigationResult also takes and
        /// exposes the NavigationContext of the request.
        /// </summary>
        public NavigationResult(bool? result)
        {
            Result = result;
        }

        /// <summary>A failed navigation.</summary>
        public NavigationResult(Exception error)
        {
            Result = false;
            Error = error;
        }

        public bool? Result { get; }

        public Exception Error { get; }
    }

    /// <summary>Named values passed along with a navigation; built in code or from a query ("a=1&amp;b=2").</summary>
    public class NavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<KeyValuePair<string, object>> entries = new List<KeyValuePair<string, object>>();

        public NavigationParameters()
        {
        }

        public NavigationParameters(string query)
        {
            if (string.IsNullOrEmpty(query)) return;
            foreach (string part in query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = part.IndexOf('=');
                string key = equals < 0 ? part : part.Substring(0, equals);
                string value = equals < 0 ? string.Empty : part.Substring(equals + 1);
                Add(Uri.UnescapeDataString(key), Uri.UnescapeDataString(value));
            }
        }

        /// <summary>The first value under the key, or null.</summary>
        public object this[string key]
        {
            get { return entries.Where(pair => pair.Key == key).Select(pair => pair.Value).FirstOrDefault(); }
        }

        public void Add(string key, object value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            entries.Add(new KeyValuePair<string, object>(key, value));
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return entries.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            // Prism starts a non-empty result with '?', and this gives just "a=1&b=2".
            return string.Join("&", entries.Select(pair => Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(Convert.ToString(pair.Value))));
        }
    }
}
