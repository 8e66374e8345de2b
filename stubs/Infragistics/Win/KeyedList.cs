// Stand-in for the control suite's keyed collections (outside code not available here): items found by key, added one by one or as a range.

namespace Infragistics.Win
{
    /// <summary>A list of keyed entries.</summary>
    public class KeyedList<T> : Collection<T>
    {
        private readonly Func<T, string> _key;
        private readonly Func<string, T> _create;

        internal KeyedList(Func<T, string> key, Func<string, T> create)
        {
            _key = key;
            _create = create;
        }

        public T this[string key] => this.First(i => _key(i) == key);

        public bool Exists(string key)
        {
            return this.Any(i => _key(i) == key);
        }

        public T Add(string key)
        {
            T item = _create(key);
            Add(item);
            return item;
        }

        public void AddRange(T[] items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }
    }
}
