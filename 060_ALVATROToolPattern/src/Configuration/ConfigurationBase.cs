using System.Configuration;

namespace ALVATRO.ToolPattern.Configuration
{
    /// <summary>
    /// Base of the classes that read one section through an <see cref="IConfigurationAccessor"/>.
    /// The section is read on first use and kept.
    /// </summary>
    /// <typeparam name="TSection">The type of the configuration section.</typeparam>
    public abstract class ConfigurationBase<TSection>
        where TSection : ConfigurationSection
    {
        private readonly object syncObject = new object();
        private readonly IConfigurationAccessor configurationAccessor;
        private readonly string sectionName;
        private readonly bool required;
        private TSection section;
        private bool loaded;

        /// <summary>
        /// Initializes a new instance bound to the named section.
        /// </summary>
        /// <param name="configurationAccessor">The accessor the section is read from.</param>
        /// <param name="sectionName">The name of the section.</param>
        /// <param name="required"><c>true</c> if a missing section is an error; otherwise <c>false</c>.</param>
        protected ConfigurationBase(IConfigurationAccessor configurationAccessor, string sectionName, bool required)
        {
            Requires.NotNull(configurationAccessor, "configurationAccessor");
            Requires.NotNullOrEmpty(sectionName, "sectionName");

            this.configurationAccessor = configurationAccessor;
            this.sectionName = sectionName;
            this.required = required;
        }

        /// <summary>
        /// Gets the section, or <c>null</c> when an optional section is not in the configuration.
        /// A required section that is missing throws <see cref="ConfigurationErrorsException"/>.
        /// </summary>
        protected TSection Section
        {
            get
            {
                // A failed read is not remembered, so the next access tries again.
                if (!loaded)
                {
                    lock (syncObject)
                    {
                        if (!loaded)
                        {
                            section = configurationAccessor.GetSection<TSection>(sectionName, required);
                            loaded = true;
                        }
                    }
                }

                return section;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the section is in the configuration.
        /// </summary>
        protected bool IsSectionDefined
        {
            get { return Section != null; }
        }
    }
}
