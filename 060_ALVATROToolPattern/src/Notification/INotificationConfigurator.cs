namespace ALVATRO.ToolPattern.Notification
{
    /// <summary>
    /// Defines a feasibility to register customized notifier or notifier factory pattern implementations.
    /// </summary>
    public interface INotificationConfigurator
    {
        /// <summary>
        /// Configures a <see cref="INotificationManager"/> instance.
        /// </summary>
        /// <param name="manager">An instance of a <see cref="INotificationManager"/>.</param>
        void Configure(INotificationManager manager);
    }
}
