/*
 * Pair holds two values compared as one: Equals and GetHashCode combine both parts with the
 * default comparers, so a pair can serve as a two-part dictionary key. The static Pair class lets
 * the compiler infer both type arguments.
 */
using System.Collections.Generic;

namespace ALVATRO.ToolPattern
{
    /// <summary>
    /// Two values taken together, equal when both values are equal (a dictionary key of two parts).
    /// </summary>
    public sealed class Pair<TFirst, TSecond>
    {
        public Pair(TFirst first, TSecond second)
        {
            this.First = first;
            this.Second = second;
        }

        public TFirst First { get; private set; }

        public TSecond Second { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as Pair<TFirst, TSecond>;
            // A pair with other type arguments is a different type, so the cast gives null and
            // they are not equal.
            return other != null
                && EqualityComparer<TFirst>.Default.Equals(this.First, other.First)
                && EqualityComparer<TSecond>.Default.Equals(this.Second, other.Second);
        }

        public override int GetHashCode()
        {
            // A null part adds 0 to the hash, so the comparer is never called with null.
            int first = this.First == null ? 0 : EqualityComparer<TFirst>.Default.GetHashCode(this.First);
            int second = this.Second == null ? 0 : EqualityComparer<TSecond>.Default.GetHashCode(this.Second);
            // Multiplying the first hash makes order matter: hashes 1 and 2 give 397 ^ 2 = 399,
            // while 2 and 1 give 794 ^ 1 = 795.
            return (first * 397) ^ second;
        }
    }

    public static class Pair
    {
        public static Pair<TFirst, TSecond> Make<TFirst, TSecond>(TFirst first, TSecond second)
        {
            return new Pair<TFirst, TSecond>(first, second);
        }
    }
}
