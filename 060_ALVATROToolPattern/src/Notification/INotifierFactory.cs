namespace ALVATRO.ToolPattern.Notification
{
    /// <summary>
    /// Represents a factory that creates a specific type of <see cref="INotifier"/> object.
    /// </summary>
    public interface INotifierFactory
    {
        /// <summary>
        /// Creates a specific type of <see cref="INotifier"/> object.
        /// </summary>
        /// <param name="notifierConfiguration">The notifier definition.</param>
        /// <returns>The created notifier.</returns>
        INotifier CreateNotifier(INotifierConfiguration notifierConfiguration);
    }
}
