/*
 * Groups values under keys in a dictionary of lists. Add makes a key's list on its first value, so
 * every key that is enumerated has at least one value, and duplicate values are kept in the order
 * they were added.
 */
using System.Collections;
using System.Collections.Generic;

namespace PDFSnSLib
{
    /// <summary>A map that keeps a list of values for each key.</summary>
    public class MultiMap<K, V> : IEnumerable<KeyValuePair<K, IList<V>>>
    {
        private readonly Dictionary<K, IList<V>> map = new Dictionary<K, IList<V>>();

        public void Add(K key, V value)
        {
            IList<V> values;
            if (!map.TryGetValue(key, out values))
            {
                values = new List<V>();
                map.Add(key, values);
            }
            values.Add(value);
        }

        /// <summary>
        /// Each value goes through the single-value Add, so an empty list adds nothing, not even
        /// the key.
        /// </summary>
        public void Add(K key, IList<V> values)
        {
            foreach (V value in values)
                Add(key, value);
        }

        /// <summary>
        /// Enumeration yields the stored lists themselves, so a caller that changes one changes the
        /// map.
        /// </summary>
        public IEnumerator<KeyValuePair<K, IList<V>>> GetEnumerator()
        {
            return map.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
