/*
 * Equality comparer that treats two objects as equal only when they are the same instance.
 */
using System.Collections.Generic;

namespace System
{
    /// <summary>
    /// https://stackoverflow.com/questions/1890058/iequalitycomparert-for-reference-equality
    /// </summary>
    public class ReferenceEqualityComparer : EqualityComparer<Object>
    {
        public override bool Equals(object x, object y)
        {
            return ReferenceEquals(x, y);
        }
        public override int GetHashCode(object obj)
        {
            // Null hashes to 0, and any other object uses its own GetHashCode, so one instance
            // always hashes the same way.
            if (obj == null) return 0;
            return obj.GetHashCode();
        }
    }
}
