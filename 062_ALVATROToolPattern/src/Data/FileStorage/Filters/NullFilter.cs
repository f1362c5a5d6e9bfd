
namespace ALVATRO.ToolPattern.Data.FileStorage.Filters
{
    /// <summary>Null object for filters for data represented by IFile.</summary>
    /// <remarks>Can be used to build the base instance for composed filters or as a polymorphic instance of a filter
    /// returning the same result independently of the input. This filter always returns true when querying for a match
    /// </remarks>
    public class NullFilter<T> : IFilter<T> where T : IFileSystemElement
    {
        /// <summary>
        /// Always matches input.
        /// </summary>
        /// <param name="element"> Data to check if matches filter or not.</param>
        /// <returns>Always true</returns>
        public bool Matches(T element)
        {
            // The element is never read, so a null element also matches.
            return true;
        }

        /// <summary>
        /// Comparison between two instances of NullFilter. Always returns true.
        /// </summary>
        /// <param name="other"> Almost always the same instance (this), of type NullFilter.</param>
        /// <returns> Always true for any NullFilter input object or null.</returns>
        public bool Equals(NullFilter<T> other)
        {
            // The filter has no state, so any two instances are interchangeable.
            return true;
        }

        /// <summary>
        /// Comparison to object.
        /// </summary>
        /// <param name="obj"> Object to compare to.</param>
        /// <returns> True if obj is of type NullFilter, false otherwise or if obj is null.</returns>
        public override bool Equals(object obj)
        {
            // This test must come before obj.GetType(), which would throw on null.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The check needs the exact type, so a subclass, or a NullFilter with another type
            // argument, is never equal.
            if (obj.GetType() != typeof(NullFilter<T>)) return false;
            return Equals((NullFilter<T>)obj);
        }

        /// <summary>
        /// Hash code for null object. Fixed value since there is only one instance equal of this type independent of
        /// its generic parameter.
        /// </summary>
        /// <returns> 0.</returns>
        public override int GetHashCode()
        {
            // A constant hash stays consistent with Equals, since every NullFilter<T> instance
            // equals every other.
            return 0;
        }

        /// <summary>
        /// Compare to instances of type NullFilter.
        /// </summary>
        /// <param name="left"> First object of type NullFilter</param>
        /// <param name="right"> Second object of type NullFilter</param>
        /// <returns> True if both are instances or both are null.</returns>
        public static bool operator ==(NullFilter<T> left, NullFilter<T> right)
        {
            // This resolves to the static object.Equals, which gives true for two nulls and false
            // for one null before calling the virtual Equals. Writing left == right here would
            // call this operator again and recurse.
            return Equals(left, right);
        }

        /// <summary>
        /// Compare to instances of type NullFilter.
        /// </summary>
        /// <param name="left"> First object of type NullFilter</param>
        /// <param name="right"> Second object of type NullFilter</param>
        /// <returns> False if both are instances or both are null.</returns>
        public static bool operator !=(NullFilter<T> left, NullFilter<T> right)
        {
            return !Equals(left, right);
        }
    }
}
