namespace ALVATRO.ToolPattern.Data.FileStorage.Filters {
    /// <summary>
    ///     A filter implementation that provides a logic <see langword="and" />运算.
    /// </summary>
    /// <typeparam name="T">The type of filter.</typeparam>
    public class AndFilter<T> : IFilter<T>
        where T : IFileSystemElement {
        /// <summary>
        /// Initializes a new instance of <see cref="AndFilter{T}"/>.
        /// </summary>
        /// <param name="first">The first filter.</param>
        /// <param name="second">The second filter.</param>
        public AndFilter(IFilter<T> first, IFilter<T> second) {
            Requires.NotNull(first, "first");
            Requires.NotNull(second, "second");

            this._first = first;
            this._second = second;
        }

        #region IFilter<T> Members

        /// <summary>
        /// Determines whether the specified element matches the constraints.
        /// </summary>
        /// <param name="element">The element to check.</param>
        /// <returns>True if the constraints were satisfied, otherwise false.</returns>
        public bool Matches(T element) {
            // Short-circuits: the second filter runs only when the first matches, so cheaper
            // filters are best placed first.
            return this._first.Matches(element) && this._second.Matches(element);
        }

        #endregion

        private readonly IFilter<T> _second;
        private readonly IFilter<T> _first;
    }
}
