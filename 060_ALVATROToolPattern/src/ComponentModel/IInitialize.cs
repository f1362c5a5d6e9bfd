namespace ALVATRO.ToolPattern.ComponentModel
{
    /// <summary>
    /// Defines functionality implemented by type resolved through container specification alias <c>IConfigurationComponent</c>.
    /// </summary>
    /// <typeparam name="T"><b>class</b> type to be configured.</typeparam>
    public interface IInitialize<T>
      where T : class
    {
        /// <summary>
        /// Initializes specified <paramref name="component"/> upon dependency resolution.
        /// </summary>
        /// <param name="component">The <typeparamref name="T"/> component.</param>
        void Initialize(T component);
    }
}
