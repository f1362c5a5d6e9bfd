namespace ALVATRO.ToolPattern.Caching.Strategies.Isolation
{
    /// <summary>
    /// This isolation strategy indicates that keys are not isolated by any values in the
    /// execution context. Keys are cached globally regardless of their execution or deployed environment.
    /// </summary>
    public class Global : IIsolationStrategy
    {
        #region IIsolationStrategy Members

        /// <summary>
        /// Returns the key expanded so it accounts for whatever isolation is implemented
        /// by this implementation.
        /// </summary>
        /// <param name="key">The base key.</param>
        /// <returns>The expanded key</returns>
        public string GetObjectKey(string key)
        {
            // The key is returned unchanged, so every caller using the same key reads and
            // overwrites one shared entry.
            return key;
        }

        #endregion
    }
}
