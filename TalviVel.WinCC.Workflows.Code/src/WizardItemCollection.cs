using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Items by name that keeps the order in which the names were first added.
    /// </summary>
    public class WizardItemCollection<T> where T : class
    {
        private readonly List<string> keys = new List<string>();
        private readonly Dictionary<string, T> items = new Dictionary<string, T>();

        public ReadOnlyCollection<string> Keys
        {
            get { return keys.AsReadOnly(); }
        }

        /// <summary>
        /// Setting a new name appends it; setting a known name keeps its place.
        /// </summary>
        public T this[string key]
        {
            get { return items[key]; }
            set
            {
                if (!items.ContainsKey(key))
                {
                    keys.Add(key);
                }
                items[key] = value;
            }
        }

        public bool ContainsKey(string key)
        {
            return items.ContainsKey(key);
        }

        /// <summary>
        /// Clears every value but keeps the names and their order.
        /// </summary>
        public void Reset()
        {
            foreach (var key in keys)
            {
                items[key] = null;
            }
        }

        /// <summary>
        /// Drops every item added after the given name; an unknown name drops nothing.
        /// </summary>
        public void Reset(string key)
        {
            int index = keys.IndexOf(key);
            if (index < 0)
            {
                return;
            }
            for (int i = keys.Count - 1; i > index; i--)
            {
                items.Remove(keys[i]);
                keys.RemoveAt(i);
            }
        }
    }
}
