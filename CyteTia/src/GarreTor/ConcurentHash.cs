using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GarreTor
{
    /// <summary>
    /// A set shared between threads: every operation takes the set's lock, and enumeration walks
    /// a copy taken under it, so the set may change while a caller enumerates.
    /// </summary>
    public class ConcurentHash<T> : IEnumerable<T>
    {
        private readonly HashSet<T> m_items = new HashSet<T>();
        private readonly object m_sync = new object();

        /// <summary>False when the item was already there.</summary>
        public bool Add(T _item)
        {
            lock (m_sync) return m_items.Add(_item);
        }

        /// <summary>False when the item wasn't there.</summary>
        public bool Remove(T _item)
        {
            lock (m_sync) return m_items.Remove(_item);
        }

        public bool Contains(T _item)
        {
            lock (m_sync) return m_items.Contains(_item);
        }

        public int Count
        {
            get { lock (m_sync) return m_items.Count; }
        }

        public void Clear()
        {
            lock (m_sync) m_items.Clear();
        }

        /// <summary>Any, evaluated under the lock.</summary>
        public bool SafeAny(Func<T, bool> _predicate)
        {
            lock (m_sync) return m_items.Any(_predicate);
        }

        public IEnumerator<T> GetEnumerator()
        {
            T[] snapshot;
            lock (m_sync) snapshot = m_items.ToArray();
            return ((IEnumerable<T>)snapshot).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
