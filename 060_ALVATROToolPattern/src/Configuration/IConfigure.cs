namespace ALVATRO.ToolPattern.Configuration
{
    /// <summary>
    /// Defines functionality implemented by type resolved through container specification alias <c>IConfigurationComponent</c>.
    /// </summary>
    /// <typeparam name="T"><b>class</b> type to be configured.</typeparam>
    public interface IConfigure<T>
      where T : class
    {
        /// <summary>
        /// Configures specified <paramref name="component"/> upon dependency resolution.
        /// </summary>
        /// <param name="component">The <typeparamref name="T"/> component.</param>
        void Configure(T component);
    }
}
