using System;
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Configuration;

namespace ALVATRO.Framework.ExceptionHandling.Configuration
{
	/// <summary>
	///		Wrapper class to adapt differences between
	///		<b>Microsoft</b> and <b>ALVATRO</b> configuration.
	/// </summary>
    public class ConfigurationSourceAdapter : IConfigurationSource
    {
        /// <summary>
        /// Every section read through this adapter comes from this accessor; the adapter holds no
        /// sections of its own.
        /// </summary>
        private readonly IConfigurationAccessor configurationAccessor;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationSourceAdapter"/> class.
        /// </summary>
        /// <param name="accessor">The accessor.</param>
        public ConfigurationSourceAdapter(IConfigurationAccessor accessor)
        {
            //Requires
            Requires.NotNull(accessor, "accessor");

            configurationAccessor = accessor;
        }

        #region IConfigurationSource members

        #region events

        /// <summary>
        /// Occurs when [source changed].
        /// </summary>
        public event EventHandler<ConfigurationSourceChangedEventArgs> SourceChanged;

        #endregion

        /// <summary>
        /// Gets the configuration section.
        /// </summary>
        /// <param name="sectionName">Name of the section.</param>
        /// <returns></returns>
        public ConfigurationSection GetSection(string sectionName)
        {
            // The cast throws InvalidCastException if the accessor returns an object that is not a
            // ConfigurationSection; a null result passes through as null.
            return (ConfigurationSection)configurationAccessor.GetSection(sectionName);
        }

        /// <summary>
        /// Adds the specified section name.
        /// </summary>
        /// <param name="sectionName">Name of the section.</param>
        /// <param name="configurationSection">The configuration section.</param>
        public void Add(string sectionName, ConfigurationSection configurationSection)
        {
            // The adapter is read-only: adding, removing and change notification all throw, so
            // callers must not rely on them.
            throw ExceptionBuilder.NotSupported();
        }

        /// <summary>
        /// Removes the specified section name.
        /// </summary>
        /// <param name="sectionName">Name of the section.</param>
        public void Remove(string sectionName)
        {
            throw ExceptionBuilder.NotSupported();
        }

        /// <summary>
        /// Adds the section change handler.
        /// </summary>
        /// <param name="sectionName">Name of the section.</param>
        /// <param name="handler">The handler.</param>
        public void AddSectionChangeHandler(string sectionName, ConfigurationChangedEventHandler handler)
        {
            throw ExceptionBuilder.NotSupported();
        }

        /// <summary>
        /// Removes the section change handler.
        /// </summary>
        /// <param name="sectionName">Name of the section.</param>
        /// <param name="handler">The handler.</param>
        public void RemoveSectionChangeHandler(string sectionName, ConfigurationChangedEventHandler handler)
        {
            throw ExceptionBuilder.NotSupported();
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            // do nothing
        }

        #endregion

        #region peotected members

        /// <summary>
        /// Called when [source changed].
        /// </summary>
        /// <param name="e">The <see cref="ConfigurationSourceChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnSourceChanged(ConfigurationSourceChangedEventArgs e)
        {
            // The delegate is copied to a local first so that a handler removed on another thread
            // between the check and the call cannot cause a NullReferenceException.
            var handler = SourceChanged;
            if (handler != null)
                handler(this, e);
        }

        #endregion
    }
}
