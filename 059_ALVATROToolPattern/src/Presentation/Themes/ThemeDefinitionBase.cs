using System;
using CommonServiceLocator;
using System.Windows;
using System.Windows.Resources;

namespace ALVATRO.ToolPattern.Presentation.Themes
{
    /// <summary>
    /// Represents a base class for an <see cref="IThemeDefinition"/>.
    /// </summary>
    public abstract class ThemeDefinitionBase : IThemeDefinition, IEquatable<IThemeDefinition>
    {
        private readonly IServiceLocator serviceLocator;

        /// <summary>
        /// Gets the display name of the theme.
        /// </summary>
        public abstract string DisplayName { get; }

        /// <summary>
        /// Gets the thumbnail image of the theme.
        /// </summary>
        public abstract byte[] Image { get; }

        /// <summary>
        /// Exposes the service locator through the narrower IServiceProvider interface.
        /// </summary>
        protected IServiceProvider ServiceProvider
        {
            get { return this.serviceLocator; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThemeDefinitionBase"/> class.
        /// </summary>
        protected ThemeDefinitionBase(IServiceLocator serviceLocator)
        {
            // A null locator throws. The parameterless constructor reads ServiceLocator.Current,
            // so that must be set before any theme is constructed.
            Requires.NotNull(serviceLocator, "serviceLocator");

            this.serviceLocator = serviceLocator;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThemeDefinitionBase"/> class.
        /// </summary>
        protected ThemeDefinitionBase()
            : this(ServiceLocator.Current)
        {
        }


        /// <summary>
        /// Equality depends on the runtime type only. Two instances of the same theme class count
        /// as the same theme.
        /// </summary>
        public virtual bool Equals(IThemeDefinition other)
        {
            return other != null && other.GetType() == this.GetType();
        }

        /// <summary>
        /// Creates a resource dictionary for the theme.
        /// </summary>
        /// <returns>
        /// A theme resource.
        /// </returns>
        public abstract ResourceDictionary CreateResources();
    }
}
