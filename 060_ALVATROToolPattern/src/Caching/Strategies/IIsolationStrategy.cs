namespace ALVATRO.ToolPattern.Caching.Strategies
{
    /// <summary>
    /// The isolation strategy determines how cached entries are identified with respect
    /// to simultaneous running application instances and environments.
    /// </summary>
    public interface IIsolationStrategy
    {
        /// <summary>
        /// Returns the key expanded so it accounts for whatever isolation is implemented
        /// by this implementation.
        /// </summary>
        /// <param name="key">The base key.</param>
        /// <returns>The expanded key</returns>
        string GetObjectKey(string key);
    }
}
