using System.Collections;
using System.Collections.Generic;

namespace SyvoRix.CodeSMART.Persistence
{
    /// <summary>
    /// A table of an SdfDataContext: enumerating it gives the rows in the database (read once,
    /// then kept, so a row is always the same object); InsertOnSubmit queues a new row, which
    /// SdfDataContext.SubmitChanges writes and then lists with the others.
    /// </summary>
    internal sealed class SdfTable<T> : IEnumerable<T> where T : class
    {
        private readonly List<T> rows = new List<T>();
        private readonly List<T> pending = new List<T>();

        public void InsertOnSubmit(T entity)
        {
            pending.Add(entity);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal List<T> GetPending()
        {
            return new List<T>(pending);
        }

        /// <summary>
        /// A row read from the database, or a queued row once it is written.
        /// </summary>
        internal void Accept(T entity)
        {
            pending.Remove(entity);
            rows.Add(entity);
        }
    }
}
