namespace ALVATRO.ToolPattern.Data.FileStorage
{
    /// <summary>
    /// Describes an interface used to filter a <see cref="IFileSystem"/> instance.
    /// </summary>
    /// <typeparam name="T">The type of IFileSystemElement to filter on.</typeparam>
    public interface IFilter<T> where T : IFileSystemElement
    {
        /// <summary>
        /// Returns a value indicating if the IFileSystemElement matches the specified implementation.
        /// </summary>
        /// <param name="element">The element to inspect.</param>
        /// <returns>True if the element matches the filters specification. False in other cases.</returns>
        bool Matches(T element);
    }
}
