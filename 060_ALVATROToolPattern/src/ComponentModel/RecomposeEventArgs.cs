/*
 * Carries the values added to and removed from a recomposable collection as read-only snapshots.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ALVATRO.ToolPattern.ComponentModel
{
    /// <summary>
    /// The values added to and removed from a recomposable collection.
    /// </summary>
    public class RecomposeEventArgs<T> : EventArgs
    {
        public RecomposeEventArgs(IEnumerable<T> addValues, IEnumerable<T> removeValues)
        {
            // Null becomes empty and the sequence is copied here, so a lazy query runs once and
            // later changes to the source are not seen.
            this.AddValues = (addValues ?? Enumerable.Empty<T>()).ToList().AsReadOnly();
            this.RemoveValues = (removeValues ?? Enumerable.Empty<T>()).ToList().AsReadOnly();
        }

        public IEnumerable<T> AddValues { get; private set; }

        public IEnumerable<T> RemoveValues { get; private set; }
    }
}
